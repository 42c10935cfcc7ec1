/*
 * Eases the camera toward currentMount's position and rotation every frame, and setMount changes
 * which mount it follows.
 */
using UnityEngine;

public class MenuCamControl : MonoBehaviour
{

    public Transform currentMount;

    public float speedfactor = 0.04f;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Each frame covers a fixed fraction of the remaining gap (0.04 by default), so movement
        // slows as the camera nears the mount.
        transform.position = Vector3.Lerp(transform.position, this.currentMount.position, speedfactor);
        transform.rotation = Quaternion.Slerp(transform.rotation, this.currentMount.rotation, speedfactor);
    }

    public void setMount(Transform newMount)
    {
        this.currentMount = newMount;
    }
}
