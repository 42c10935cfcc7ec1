/*
 * When an object tagged LoadCar enters this trigger, it is parented to the lifter. Its BoxCollider
 * is disabled, carPointer is hidden, and the car and pos flags on SmootthhLook are changed.
 */
using UnityEngine;

public class LifterScript : MonoBehaviour {

    public GameObject carPointer;
    

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("LoadCar") && other.transform.name != "LoadCar")
        {
            other.gameObject.transform.parent = this.transform ;
            other.transform.GetComponent<BoxCollider>().enabled = false;
            carPointer.SetActive(false);
            // Renaming the car to LoadCar marks it as already loaded, so the name check above
            // skips it on later entries.
            other.transform.name = "LoadCar";
            FindObjectOfType<SmootthhLook>().car = false;
            FindObjectOfType<SmootthhLook>().pos = true;
            
        }
    }
}
