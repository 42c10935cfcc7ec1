using UnityEngine;

public class SmootthhLook : MonoBehaviour {

	// What the camera looks at: the car, or the set position once a load is picked up.
	public bool car = true;
	public bool pos = false;
}
