/*
 * Moves the object tagged Fork up or down while a UI button is held. The pointer-down handlers set
 * one direction flag and clear the other, and LifterRelease clears both. FixedUpdate then shifts
 * the fork's local y by 1.5 units per second within 0.04 to 4.92.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SlideLifterController : MonoBehaviour {

	public GameObject forklifter;
    private bool lifterUp;
    private bool lifterDown;


	// Use this for initialization
	void Awake () {

	}
	void Start(){
		// Overwrites any Inspector-assigned forklifter with an object found by the Fork tag.
		forklifter = GameObject.FindGameObjectWithTag ("Fork");
	}

	void FixedUpdate () {

		if(lifterUp)
		{
			// The bound is checked before the step, so y can pass it slightly: at 4.91 with a 0.02
			// s step it moves to 4.94.
			if(forklifter.transform.localPosition.y < 4.92f){
				forklifter.transform.localPosition= new Vector3(forklifter.transform.localPosition.x, forklifter.transform.localPosition.y + 1.5f*Time.deltaTime, forklifter.transform.localPosition.z);

			}
		}
		else if(lifterDown)
		{
			if(forklifter.transform.localPosition.y > 0.04f){
				forklifter.transform.localPosition= new Vector3(forklifter.transform.localPosition.x, forklifter.transform.localPosition.y - 1.5f*Time.deltaTime, forklifter.transform.localPosition.z);

			}
		}

		else
		{
			
		}
			
	}
    
    public void LifterUpPointerDown()
    {
        this.lifterUp = true;
        this.lifterDown = false;
    }

    public void LifterDownPointerDown()
    {
        this.lifterDown = true;
        this.lifterUp = false;
    }

    public void LifterRelease()
    {
        this.lifterDown = false;
        this.lifterUp = false;
    }
}
