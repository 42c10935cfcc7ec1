/*
 * Logs a message when an object tagged WrongCars hits this object or enters its trigger.
 */
using UnityEngine;

public class ForkTriggerWrongCars : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag.Equals("WrongCars"))
        {
            print("Collision");
        }
    }
    
    void OnTriggerEnter(Collider other)
    {
        // The trigger path tests the first Collider found on the object or its children, not other
        // directly.
        if (other.gameObject.GetComponentInChildren<Collider>().tag.Equals("WrongCars"))
        {
            print("Collision");
        }
    }
}
