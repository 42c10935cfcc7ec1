/*
 * Switches the crane Animator on or off from UI pointer events. pointerDownPlayDown and
 * pointerUpPlayUp each set their own flag and clear the other. Update checks the flags every
 * frame, so the Animator plays only while pointerDownPlayDown was the last call.
 */
using UnityEngine;

public class ControlAnimation : MonoBehaviour {

    public Animator craneAnim;
    private bool playUp;
    private bool playDown; 
	// Use this for initialization
	void Start ()
    {
        // Replaces any Animator assigned in the Inspector with the one on this GameObject, then
        // starts it disabled.
        craneAnim = GetComponent<Animator>();
        craneAnim.enabled = false;
        playUp = false;
        playDown = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if (playDown == true)
        {
            craneAnim.enabled = true;
        }
        
        else if(playUp == true)
        {
            craneAnim.enabled = false;
        }
        else
        {
            craneAnim.enabled = false;
        }
	}

    public void pointerUpPlayUp()
    {
        this.playUp = true;
        this.playDown = false;
    }

    public void pointerDownPlayDown()
    {
        this.playDown = true;
        this.playUp = false;
    }
}
