/*
 * openGates enables both gate Animators. Three seconds later, through Invoke, it disables the
 * train AudioSource.
 */
using UnityEngine;

public class OpenBarrier : MonoBehaviour {

    public Animator phatak1, phatak2;
    public AudioSource trainSound;
	
	void Start ()
    {
	   
	}
	
	void Update ()
    {
	    
	}

    public void openGates()
    {
        phatak1.enabled = true;
        phatak2.enabled = true;

        // Invoke finds disableTrain by its name string, so that method's name must match.
        Invoke("disableTrain", 3.0f);
    }

    void disableTrain()
    {
        trainSound.enabled = false;
    }
}
