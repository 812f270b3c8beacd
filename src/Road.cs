using UnityEngine;

/// <summary>
/// Spawns one obstacle per timer cycle ahead of the car while driving.
/// </summary>
public class Road : MonoBehaviour
{
	//time between the spawning
	public int spawnTimer = 6;
	
	//timer
	private static float Timer;

	//spawned objects
	public Transform roadObject;
    
    //whether an object was spawned in the current interval
    private bool spawned;

	//car transform
	public Transform Car;

	//starts stuff
	private void Start()
	{
		spawned = false;
		Timer = 0f;

	}
    
	private void Update()
	{
		//spawns
		if(Movement.start && !Movement.Restart)
		{
			//timer
			Timer += Time.deltaTime;

			//sets the spawn up pretty much randoms to pack them in wrong
			int x = UnityEngine.Random.Range(10, 20);
			
			//random y spawn value
			var randY = UnityEngine.Random.Range(RoadObjects.bottom, RoadObjects.top);
			
			//position that its gonna spawn in x is random so its randomly packin y is random again
			Vector3 spawnpos = new Vector3(Car.position.x - x, randY, Car.position.z);
			
			// Spawns when whole seconds mod spawnTimer hit spawnTimer-1; spawned blocks repeats
			// within that second.
			if ((int)Timer % spawnTimer == (spawnTimer - 1) && !spawned && !Movement.Restart)
			{

				Instantiate(roadObject, spawnpos, transform.rotation);

				spawned = true;

			}
			
			//checks to see if time to make another one
			else if ((int)Timer % spawnTimer == 0  && spawned)
			{
				spawned = false;
			}
		}
			




	}
}
