using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = System.Random;

/// <summary>
/// Player car: lane steering, forward travel, fuel use, crash spin and score saving.
/// </summary>
public class Movement : MonoBehaviour
{
    //speed variables
    public int playerXSpeed = 1;
    public float playerYSpeed = 1;
   
    //fuel/start/score
    public static bool start;
    public static float fuelAmount;
    public static int score;
    public bool outFuel;
    
    //restart/lose stuff
    private bool spinning;
    private int spinAngle;
    public static bool Restart;
    public static bool GameOver;
    
    //score text thing
    public Text ScoreText;
    
    //car levels
    public Sprite[] CurrentCar;
    
    // Start is called before the first frame update
    private void Start()
    {

	    //sets the car levels
	    GetComponent<SpriteRenderer>().sprite = CurrentCar[FollowPlayer.CarLvl];
		//scales the car and its collider to the car level


	    //lvl 3 is the max
	    if (FollowPlayer.CarLvl == 1)
	    {
		    
		    // Z scale and collider depth are zero; the game plays in the XY plane.
		    transform.localScale = new Vector3(1, 1, 0);
		    GetComponent<BoxCollider>().size = new Vector3(3, 1, 0);
		    
	    }
	    if (FollowPlayer.CarLvl == 2)
	    {
		    
		    transform.localScale = new Vector3(0.4f, 0.4f, 0);
		    GetComponent<BoxCollider>().size = new Vector3(10, 2, 0);
	    }
	    if (FollowPlayer.CarLvl == 3)
	    {
		    
		    transform.localScale = new Vector3(0.4f, 0.4f, 0);
		    GetComponent<BoxCollider>().size = new Vector3(10, 2, 0);
	    }
	    
	    //fuel tank amount is scaled to car level and increased with fuel level
	    fuelAmount = 20*FollowPlayer.getCarLvl() * FollowPlayer.FuelLVL; 
	    
	    //all booleans
	    start = false;
	    Restart = false;
	    GameOver = false;

	    
	    //score
	    score = PlayerPrefs.GetInt("Score");
	    
	    //lose stuff (dont really lose)
	    spinAngle = 2;
    }

    // Update is called once per frame
    private void Update()
    {
	    //lose game
	    if (transform.position.x <= -320)
	    {
		    print("true");
		    GameOver = true;
		    Restart = true;
	    }
	    
	    //movement up and down
	    if (Input.GetKeyDown(KeyCode.UpArrow) && !Restart && !GameOver)
        {
	        // Keeps lane steps inside the band between -2 and 2.
	        if (transform.position.y + playerYSpeed < 2f)
	        {
		        transform.Translate(0f, playerYSpeed, 0f);
	        }
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow) && !Restart && !GameOver)
        {
	        if (transform.position.y - playerYSpeed > -2f)
	        {
		        transform.Translate(0f, -playerYSpeed, 0f);
	        }
        }

        // Holding Left only starts the run; speed comes from the translate below.
        if (Input.GetKey(KeyCode.LeftArrow))
        {
	        start = true;
        }

        //moves and removes fuel
		if (start && fuelAmount >= 0)
		{
			// Fuel burns one unit per unit travelled, so fuelAmount equals remaining distance.
			transform.Translate(-playerXSpeed * FollowPlayer.getCarLvl() * Time.deltaTime * FollowPlayer.EngineLVL, 0f, 0f);
			
			fuelAmount -= playerXSpeed * FollowPlayer.getCarLvl() * Time.deltaTime * FollowPlayer.EngineLVL;
		}

		if (fuelAmount <= 0)

		{
			outFuel = true;
		}
		
		if (outFuel)
		{
			Restart = true;
		}
		
		
		//game over spin
		if (spinning)
		{

			//spins
			spinAngle += 1;
			// The angle in degrees grows each frame, so the car keeps turning.
			transform.localRotation = Quaternion.Euler(0, 0, spinAngle);
			
			Restart = true;
		}

		if (Input.GetKeyDown(KeyCode.R))
		{
			SceneManager.LoadScene("CrossCountry");
			// Distance travelled is minus x, truncated to whole points.
			score += -(int)(transform.position.x);
			PlayerPrefs.SetInt("Score", score);


		}


		// Saved every frame so score spent in the shop persists.
		PlayerPrefs.SetInt("Score", score);
        
		ScoreText.text = "Score:" + score;
    }

    public void spin()
    
    {
	    //sets a booleans value for spinning
	    spinning = true;
    }
}
