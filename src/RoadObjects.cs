using UnityEngine;

//this determines how the objects spawn and what happens when you hit them
public class RoadObjects : MonoBehaviour
{
    /// <summary>
    /// Vertical spawn range read by Road; Random.Range with ints excludes top, giving -1 to 1.
    /// </summary>
    public static int top;
    public static int bottom;

    // Start is called before the first frame update
    private void Start()
    {
	    top = 2;
	    bottom = -1;
    }

    // Update is called once per frame
    private void Update()
    {
	    
	    
    }

    //uh oh
    private void OnTriggerEnter(Collider other )

    {
	    //you gonna die
	if (other.tag.Equals("Car"))
	{
		other.GetComponent<Movement>().spin();
	}
	    
    }
}
