/*
 * Holds a static soomlaInit flag, initially false, which keeps its value across scene loads.
 */
using UnityEngine;


public class GameConstants : MonoBehaviour {

	public static bool soomlaInit = false;

    void Start ()
    {
		 
	}
	
}
