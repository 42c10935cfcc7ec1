/*
 * Shows LiftCarFromRightSide while a collider tagged ForkCollider is inside this trigger, and
 * hides it again when that collider leaves.
 */
using UnityEngine;

public class ForkCollision : MonoBehaviour {

    public GameObject LiftCarFromRightSide;
	void OnTriggerEnter(Collider other)
    {
        // Tests the first Collider found on the entering object or its children, which is not
        // necessarily other itself.
        if (other.GetComponentInChildren<Collider>().tag.Equals("ForkCollider"))
        {
            print("Fork is triggered");
            LiftCarFromRightSide.SetActive(true);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.GetComponentInChildren<Collider>().tag.Equals("ForkCollider"))
        {
            print("Fork exit triggered");
            LiftCarFromRightSide.SetActive(false);
        }

    }
}
