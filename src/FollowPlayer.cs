/*
 * Keeps this object, the camera, on the player's x at a fixed y and z, and shows the end-game
 * sprites once Movement sets Restart or GameOver. Keys 1, 2 and 3 spend Movement.score on fuel,
 * engine and car upgrades. Levels and costs are loaded from PlayerPrefs in Start and saved again
 * on every purchase, and Movement reads the static levels to scale speed and fuel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FollowPlayer : MonoBehaviour
{
	//variables
    public Transform player;
    private float offsetz = -10.0f;
    private float offsety = 0.0f;
    
    //end game sprites
    public SpriteRenderer restartPTR;
    public SpriteRenderer GameOverPTR;
    public Transform GameOverP;
    public Transform restartP;

    //level stats
    public static int FuelLVL = 1;
    public static int EngineLVL = 1;
    public static int CarLvl = 0;
	public int MaxFuel = 5;
	public int MaxEngine = 4;
	private int MaxCar = 3;

    //stats text
    public Text FuelLVLText;
    public Text EngineLVLText;
    public Text CarLvlText;

    //can the next cost for the following mods
    public int FuelCost = 30;
    public int EngineCost = 30;
    public int CarCost = 100;

    /// <summary>
    /// Static, so it keeps its value across scene reloads; the saved progress is reset only in the
    /// first Start of each run.
    /// </summary>
    public static bool firstTime = true;

	private void Start()
	{
		//hide the end game sprites
		restartPTR.GetComponent<SpriteRenderer>().enabled = false;
		GameOverPTR.GetComponent<SpriteRenderer>().enabled = false;

		print ("test" + FuelCost);

	    //playerprefs/setup/savedata
	    if (firstTime)
	    {
		    PlayerPrefs.SetInt("Score", 0);
		    PlayerPrefs.SetInt("FuelLVL", 1);
		    PlayerPrefs.SetInt("EngineLVL", 1);
		    PlayerPrefs.SetInt("FuelCost", 30);
		    PlayerPrefs.SetInt("EngineCost", 30);
		    PlayerPrefs.SetInt("CarCost", 120);
		    PlayerPrefs.SetInt("CarLvl", 0);
		    firstTime = false;
	    }
	    // Runs after the reset, so a fresh run reads the default values just written.
	    FuelLVL = PlayerPrefs.GetInt("FuelLVL");
	    EngineLVL = PlayerPrefs.GetInt("EngineLVL");
	    FuelCost = PlayerPrefs.GetInt("FuelCost");
	    EngineCost = PlayerPrefs.GetInt("EngineCost");
	    CarCost = PlayerPrefs.GetInt("CarCost");
	    CarLvl = PlayerPrefs.GetInt("CarLvl");
    }
    
    // Update is called once per frame
	private void Update()
	{
		//movement
		transform.position = new Vector3(player.position.x, offsety, offsetz);
        
        //if game over shows stuff
        if (Movement.Restart)
        {
	        // Places the restart sprite 5 units left of the camera at z -2.
	        restartP.position = new Vector3(transform.position.x - 5, transform.position.y, -2);
	        restartPTR.GetComponent<SpriteRenderer>().enabled = true;
        }
        if (Movement.GameOver)
        {
			print("FP");
	        GameOverP.position = new Vector3(transform.position.x, transform.position.y, -2);
	        GameOverPTR.GetComponent<SpriteRenderer>().enabled = true;
        }
        
        
        //upgade buying
        if (Input.GetKeyDown(KeyCode.Alpha1) && Movement.score - FuelCost >= 0 && FuelLVL < MaxFuel)

	    {
		    int current = Movement.score - FuelCost;

			Movement.score -=FuelCost;



		    FuelLVL += 1;
		    // Cost grows with the new level: buying level 2 for 30 makes the next cost 60, then
		    // 90.
		    FuelCost = 30*FuelLVL;

		    PlayerPrefs.SetInt("FuelCost", FuelCost);
		    PlayerPrefs.SetInt("FuelLVL", FuelLVL);
		    

		    PlayerPrefs.SetInt("Score", Movement.score);
		    print("FC"+FuelCost);
		    print("Fl"+FuelLVL);
		    print("MS"+Movement.score);
		    print("Current"+ current);

	    }
	    else if (Input.GetKeyDown(KeyCode.Alpha2))
	    {
		    // The key press is taken by this branch even when the purchase fails, so key 3 is not
		    // checked in that frame.
		    if (Movement.score - EngineCost >= 0 && EngineLVL < MaxEngine)
		    {
			    Movement.score -= EngineCost;
			    // Engine cost rises by a flat 30 per purchase: 30, 60, 90.
			    EngineCost += 30;
			    EngineLVL += 1;

			    PlayerPrefs.SetInt("EngineCost", EngineCost);
			    PlayerPrefs.SetInt("EngineLVL", EngineLVL);
			    PlayerPrefs.SetInt("Score", Movement.score);

		    }
	    } else if (Input.GetKeyDown(KeyCode.Alpha3) && Movement.score - CarCost >= 0 && getCarLvl() < MaxCar)
	    {
		   
		    Movement.score -= CarCost;
			CarLvl++;
		    // CarLvl counts from 0 and getCarLvl from 1, so the first purchase sets CarLvl to 1
		    // and the next cost to 2 * 120 = 240.
		    CarCost = getCarLvl() * 120;
		    print(getCarLvl());
		    
		    PlayerPrefs.SetInt("CarCost", CarCost);
		    PlayerPrefs.SetInt("CarLvl", CarLvl);
		    
		    PlayerPrefs.SetInt("Score", Movement.score);
		    
		    // Buying a car puts fuel and engine back to level 1 and cost 30, and saves them.
		    FuelLVL = EngineLVL = 1;
		    FuelCost = EngineCost = 30;
		    PlayerPrefs.SetInt("FuelLVL", 1);
		    PlayerPrefs.SetInt("EngineLVL", 1);
		    PlayerPrefs.SetInt("FuelCost", 30);
		    PlayerPrefs.SetInt("EngineCost", 30);
	    }
	    
	    //stats
	    if (FuelLVL < MaxFuel)
	    {
		    FuelLVLText.text = "Fuel Tank Lvl:" + FuelLVL;
		    
	    }
	    else
	    {
		    FuelLVLText.text = "Fuel Tank Lvl:Max";
	    }
	    if (EngineLVL < MaxEngine)
	    {
		    EngineLVLText.text = "Engine Lvl:" + EngineLVL;
		    
	    }
	    else
	    {
		    EngineLVLText.text = "Engine Lvl:Max";
	    }

	    // With MaxCar at 3, CarLvl can reach 2, which shows as Max.
	    if (getCarLvl() < MaxCar)
	    {
		    CarLvlText.text = "Car Lvl:" + (CarLvl+1);
	    }
	    else
	    {
		    CarLvlText.text = "Car Lvl:Max";
	    }
    }

    /// <summary>
    /// Gives a 1-based car level, which Movement multiplies into speed, fuel use and tank size.
    /// </summary>
    public static int getCarLvl()
    {
	    return CarLvl + 1;
    }
}
