/*
 * Trigger zone for the parking spot. While the player stays inside, Update fills parkingImage at
 * 0.5 per second, so it reaches full in two seconds; ActivateParking then freezes the vehicle,
 * marks the game complete and, 3s later, starts the GameplayScript completion sequence. Leaving
 * the zone resets the fill. A LoadCar entering is unparented and restarts the fill, and a Fork
 * entering enables its LoadCar child's collider.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkingPositionScript : MonoBehaviour {

    private bool isInParkingPosition;
    private bool isReadyTostartParking;
	private bool gameComplete;
	private bool isPassengerIsInTheBus;
	private int totalcars;

	public Image parkingImage;

	private Transform com;

	// Use this for initialization
	void Start () {

        isInParkingPosition = false;
        isReadyTostartParking = false;
		gameComplete = false;
		isPassengerIsInTheBus = false;

	
	}
	
	// Update is called once per frame
	void Update () {
	
        if (isInParkingPosition && parkingImage.fillAmount < 1.0f && !isReadyTostartParking)
        {
            parkingImage.fillAmount += 0.5f * Time.deltaTime;
        }
        else if (isInParkingPosition && !isReadyTostartParking)
        {
            ActivateParking();
        }


        if (gameComplete) 
        {
            // Runs every frame between ActivateParking and GameComplete, which is three seconds.
            GameObject.Find("CoM").transform.Rotate(0,Time.deltaTime * 30, 0);
        }

	}

    void ActivateParking()
    {
        parkingImage.fillAmount = 0.0f;
        // Stops Update from calling ActivateParking again on later frames.
        isReadyTostartParking = true;
        FindObjectOfType<EVP.VehicleController>().gameObject.GetComponent<Rigidbody>().isKinematic = true;
		gameComplete = true;
		// Setting the shared flag stops the GameplayScript time-up branch.
		GameplayScript.isGameComplete = true;
		FindObjectOfType<GameplayScript> ().HideGameButtons ();

		Invoke ("GameComplete", 3f);

    }

	void GameComplete()
	{
		FindObjectOfType<GameplayScript> ().GameCompleteforAdsCalling ();
		gameComplete = false;

	}

    void OnTriggerEnter(Collider other)
    {

		// The gameComplete test ignores re-entries during the three-second wait.
		if (other.GetComponentInChildren<Collider> ().tag.Equals ("Player") && !gameComplete)
		{
			isInParkingPosition = true;
			parkingImage.gameObject.SetActive (true);
			FindObjectOfType<EVP.VehicleCameraController> ().smoothFollowSettings.followVelocity = false;
		}

		if (other.GetComponentInChildren<Collider> ().tag == "Fork") 
		{

			if (other.transform.FindChild ("LoadCar"))
				other.transform.FindChild ("LoadCar").GetComponent<BoxCollider> ().enabled = true;
		}

		if (other.tag == "LoadCar")
		{

			// Detaches the load from whatever carried it.
			other.transform.parent = null;
			HideParkingPosition();
			// Set true and then false, so it ends up false and Update starts the fill again.
			isReadyTostartParking = true;

			isInParkingPosition = true;
			isReadyTostartParking = false;
			parkingImage.gameObject.SetActive(true);
			FindObjectOfType<EVP.VehicleCameraController>().smoothFollowSettings.followVelocity = false;
		}

		if (other.GetComponentInChildren<Collider> ().tag.Equals ("Fork") && other.tag.Equals ("LoadCar")) 
		{

			print ("TagFork");

		}



    }

    void OnTriggerExit(Collider other)
    {

        if (other.GetComponent<Collider>().tag.Equals("Player"))
        {
            isInParkingPosition = false;
            parkingImage.fillAmount = 0f;
            parkingImage.gameObject.SetActive(false);
        }
    }

    void HideParkingPosition()
    {
        // Expects at least three children and hides the first three.
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        gameObject.transform.GetChild(1).gameObject.SetActive(false);
        gameObject.transform.GetChild(2).gameObject.SetActive(false);
    }

}
