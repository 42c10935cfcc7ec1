using UnityEngine;

public class BusRotation : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
		
	}
	
    // Update is called once per frame
	void Update ()
    {
        // Spins 30 degrees per second about its local up axis, one turn every 12 seconds.
        transform.Rotate(Vector3.up * Time.deltaTime * 30);
	}
}
