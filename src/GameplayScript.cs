/*
 * Runs one level. Awake loads the environment prefab from Resources; Start resets the shared
 * static flags, restarts the countdown and shows the chosen vehicle; Update counts down while the
 * game is started and not paused. ObjectiveDialogScript sets isGameStarted and toggles the
 * on-screen buttons, and ParkingPositionScript sets isGameComplete and later calls
 * GameCompleteforAdsCalling. The fail and complete paths run on Invoke timers: a banner shows at
 * once, PleaseWaitImage swaps it for a wait screen at 2s, an interstitial is requested at 3s, and
 * the result dialog appears at 4s with Time.timeScale set to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayScript : MonoBehaviour {

	public GameObject[] GameButtons;

	public GameObject[] Buses;

	/// <summary>
	/// Static, so these flags are shared with ObjectiveDialogScript and ParkingPositionScript;
	/// Start resets both at the beginning of each level.
	/// </summary>
	public static bool isGameStarted=false;

	public static bool isGameComplete = false;

	public Text TimeText;

	public float LevelTime;
	/// <summary>
	/// Seconds left, seeded from LevelTime in Start and lowered in Update.
	/// </summary>
	private float currentTime;

	public GameObject GameCompleteDialog;
	public GameObject GameFailDialog;
	public GameObject GameFailDialogTimeUp;

	public GameObject LiftCarFromRightSide;

	public Text RewardText;

	GameObject lightmain;

	public GameObject vehicles;
	public GameObject parkingpoint;

	GameObject[] vehiclesARRAY;


	void Awake()
	{


		Instantiate(Resources.Load ("Forklift Cargo Game ENV 1"));


		lightmain = GameObject.Find ("Lights");
		counter = 0;
		deActiveAllLights ();




	}




	// Use this for initialization
	void Start () {
	
		isGameComplete = false;
		isGameStarted = false;

		currentTime = LevelTime;



		int currentlevel = PlayerPrefs.GetInt ("CurrentLevel", 0);

		print ("currentlevel = " + currentlevel);



		int myCar = PlayerPrefs.GetInt ("SelectedBus");
		// Level 1 forces myCar to 0, so the loop below runs zero times and no entry in Buses is
		// touched.
		if (currentlevel == 1)
		{
			myCar = 0;
		}



		print ("myCar = " + myCar);

		// Activates only Buses[myCar-1]; SelectedBus is stored one-based, so a stored 2 shows the
		// second object, and a missing key (0) shows none.
		for (int i = 0; i < myCar; i++) 
		{

			Buses [i].SetActive (i == myCar - 1);
		}


	}
	
	public void HideGameButtons()
	{
		foreach (GameObject button in GameButtons) {
		
			button.SetActive (false);
		}

	}

	public void ShowGameButtons()
	{
		foreach (GameObject button in GameButtons) {

			button.SetActive (true);
		}

		// Controls defaults to 2. Mode 1 hides buttons 0 and 1, mode 2 hides button 2, and mode 3
		// hides all three. Any other value leaves every button shown, and these modes need
		// GameButtons to hold at least three entries.
		int Controls = PlayerPrefs.GetInt ("Controls", 2);

		if (Controls == 1) 
		{
			GameButtons [0].SetActive (false);
			GameButtons [1].SetActive (false);

		
		}
		else if (Controls == 2) 
		{
		
			GameButtons [2].SetActive (false);

		}
		else if (Controls == 3) 
		{
			GameButtons [0].SetActive (false);
			GameButtons [1].SetActive (false);

			GameButtons [2].SetActive (false);
		}

	}

	// Update is called once per frame
	void Update () {
	
		if (isGameStarted && currentTime > 0 && !PauseMenuScript.isGamePaused) 
		{

			currentTime -= Time.deltaTime;
			TimeText.text = ToMinuteSeconds (currentTime);
		
		}
        else if (isGameStarted && !isGameComplete && currentTime <= 0 && !PauseMenuScript.isGamePaused)
        {
			ShowGameOverTimeUp();
        }


	}

	public void ShowGameOver()
	{
		// Clears the wait screen that PleaseWaitImage turned on 2s earlier in the Invoke chain.
		GameObject.Find ("PleaseWait").transform.GetComponent <Image>().enabled = false;
		GameObject.Find ("PleaseWait").transform.GetChild (0).gameObject.SetActive (false);
		isGameComplete = true;

        HideGameButtons();
		GameFailDialog.SetActive (true);
		// Freezing timeScale stops physics and scaled time; LevelSelectionScript.Start sets it
		// back to 1.
		Time.timeScale = 0f;

	}

	public void ShowGameOverTimeUp()
	{
		GameFailDialogTimeUp.SetActive (true);
	}

	public void GameFailforAdsCalling()
	{
		GameObject.Find ("LevelFailed").transform.GetComponent<Image> ().enabled = true;
		Invoke ("PleaseWaitImage", 2f);
		Invoke ("AdsCalling", 3f);
		Invoke ("ShowGameOver", 4f);
	}

	public void GameCompleteforAdsCalling()
	{

		GameObject.Find ("LevelCompleted").transform.GetComponent<Image> ().enabled = true;
		Invoke ("PleaseWaitImage", 2f);
		Invoke ("AdsCalling", 3f);
		Invoke ("ShowGameComplete", 4f);


	}

	void AdsCalling()
	{
		FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
	}


	public void PleaseWaitImage()
	{



		// Only the banner for the calling path is enabled, so both are checked and the same method
		// serves fail and complete.
		if(GameObject.Find ("LevelFailed").transform.GetComponent <Image>().enabled)
			GameObject.Find ("LevelFailed").transform.GetComponent <Image>().enabled = false;



		if(GameObject.Find ("LevelCompleted").transform.GetComponent <Image>().enabled)
			GameObject.Find ("LevelCompleted").transform.GetComponent <Image>().enabled = false;

		GameObject.Find ("PleaseWait").transform.GetComponent <Image>().enabled = true;
		GameObject.Find ("PleaseWait").transform.GetChild (0).gameObject.SetActive (true);
	
	}

	public void ShowGameComplete()
	{
		GameObject.Find ("PleaseWait").transform.GetComponent <Image>().enabled = false;
		GameObject.Find ("PleaseWait").transform.GetChild (0).gameObject.SetActive (false);

		int totalLevel = PlayerPrefs.GetInt ("totalLevels",1);

		int currentLevel = PlayerPrefs.GetInt ("CurrentLevel", 1);

		int Coins = PlayerPrefs.GetInt ("UserCash");

		// The reward is 500 times the level number, so finishing level 3 adds 1500 to UserCash.
		Coins += 500 * currentLevel;



		RewardText.text =   500 * currentLevel + "";

		PlayerPrefs.SetInt ("UserCash", Coins);

		// The unlocked count advances only when the finished level equals it, so replaying an
		// earlier level unlocks nothing new.
		if (currentLevel == totalLevel) 
		{
		
			totalLevel += 1;

			PlayerPrefs.SetInt ("totalLevels", totalLevel);

		}

		isGameComplete = true;

		HideGameButtons ();

        GameCompleteDialog.SetActive(true);
		Time.timeScale = 0f;

	}

	/// <summary>
	/// Truncates to whole seconds first: 125.7 becomes 125, giving 2 minutes and 5 seconds, which
	/// is padded to "2 : 05".
	/// </summary>
	string ToMinuteSeconds(float time)
	{
		int min = (int)time / 60;
		int seconds = (int)time % 60;
		if(seconds < 10)
		{
			return min + " : 0" + seconds;
		}
		return min + " : " + seconds;
	}



	void deActiveAllLights()
	{
	}


	public void activeLight()
	{
	}


	/// <summary>
	/// Reset to 0 in Awake.
	/// </summary>
	public static int counter;
}
