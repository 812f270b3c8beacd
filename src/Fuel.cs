using UnityEngine;

public class Fuel : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    /// <summary>
    /// Called with no effect; fuel is handled in Movement.
    /// </summary>
    public void fuelSystem(float fuelUsage)
    {
         
    }
}
