/*
 * Drives the vehicle-selection screen. Four buses cycle with the left and right buttons, with
 * minbuttonNum wrapping over 0..3, while the current bus and the stage spin in Update. Ownership
 * is kept in PlayerPrefs as Bus{n}Status with a one-based n, where 1 means owned; bus 1 always
 * counts as owned. BusStatus shows either the lock, price and coin or the owned state. Buying with
 * in-game cash runs through UnlockedButtonClicked and the Yes/No dialog, which takes busPrices
 * from UserCash. A store purchase of the lifetime product marks every bus owned, and selecting an
 * owned bus stores SelectedBus and loads LevelSelection after an interstitial.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using ChartboostSDK;


public class HorizontalScrollSnapTest : MonoBehaviour {

	public GameObject stage;
	public RectTransform center;
	public GameObject[] Buses;
	public int minbuttonNum;

	public GameObject watchVideoButton;
	public Text UserCashText;

	bool isButtonClicked;

	public GameObject Locked;

    /// <summary>
    /// Indexed by bus number minus 2, because bus 1 has no price: bus 2 uses busPrices[0] and bus 4
    /// uses busPrices[2].
    /// </summary>
    public int[] busPrices;

    public Text BusPriceText;

	public GameObject selectButton;

	public GameObject ownedImage;

	public GameObject demoCoin;


	public Text LevelCompletedText;

	public GameObject BuyDialog;
	public GameObject NotEnoughCashDialog;

	/// <summary>
	/// Degrees per second around the Y axis, applied to both the current bus and the stage.
	/// </summary>
	public float rotationSpeed=20.0f;

	public GameObject RateUsDialogue;

	public Text usercash;


	public Animator anim;

	public GameObject UnlockAllBtn;

	void Awake()
	{

		// Both handlers are added on every Awake and removed in OnDestroy.
		StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;

		StoreEvents.OnItemPurchased += onItemPurchased;
	}

	void OnDestroy()
	{
		StoreEvents.OnSoomlaStoreInitialized -= onSoomlaStoreInitialized;
		StoreEvents.OnItemPurchased -= onItemPurchased;
	}

	public void onSoomlaStoreInitialized()
	{

		// A positive balance of the lifetime product means it was bought, so all buses unlock and
		// the unlock button is hidden.
		if (StoreInventory.GetItemBalance (SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID) > 0) 
		{

			UnLockEveryThing ();
			UnlockAllBtn.SetActive (false);
		
		}

	}

	public void UnlockAllButtonClicked()
	{


		StoreInventory.BuyItem (SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID);

	}

	public void UnLockEveryThing()
	{


		Cheat ();

		if (UnlockAllBtn) {
		
			UnlockAllBtn.SetActive (false);
		}


		// Refreshes the bus now on screen so its lock UI matches the new status.
		BusStatus (minbuttonNum + 1);

	}



	public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
	{

		if (pvi.ItemId.Equals (SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID)) 
		{
			UnLockEveryThing();
		}


	}

	void Cheat()
	{
		// Writes Bus1Status through Bus4Status as 1, covering the four buses the arrows cycle
		// through.
		for (int i = 1; i <= 4; i++) 
		{
		
			PlayerPrefs.SetInt ("Bus" + i + "Status", 1);
		
		}


	}

	void Start () {

		minbuttonNum = 0;
        anim.SetTrigger("ZoomIn");

		usercash.text = " " + PlayerPrefs.GetInt ("UserCash", 0);

		// The static flag keeps the store from being initialized again when this scene loads a
		// second time.
		if (!GameConstants.soomlaInit) {
			GameConstants.soomlaInit=true;
			SoomlaStore.Initialize (new SoomlaIAPScript ());
		}


		// Also checked here, but only once the store reports that it is initialized.
		if (StoreInventory.GetItemBalance (SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID) > 0
			&& SoomlaStore.Initialized) 
		{
			UnlockAllEverything ();
		}

		// Start shows bus 1 in its owned state without calling BusStatus, because bus 1 needs no
		// unlock.
		selectButton.SetActive (true);
		Locked.SetActive (false);

		isButtonClicked = false;

		ownedImage.SetActive (true);
		demoCoin.SetActive (false);
		int currentLevel = PlayerPrefs.GetInt ("CurrentLevel");
		int totalLevels = PlayerPrefs.GetInt ("TotalLevels", 10);

		LevelCompletedText.text = currentLevel + "/" + totalLevels + "";

		// Only Buses[0] is activated here; the others keep their scene state until an arrow press
		// calls hideallBuses.
		Buses [0].SetActive (true);

		// Caches the interstitial now so that ShowChartboostAd can show it 1s later.
		Chartboost.cacheInterstitial (CBLocation.MainMenu);

		Invoke ("ShowChartboostAd", 1f);
	}

	void ShowChartboostAd()
	{
		Chartboost.showInterstitial (CBLocation.MainMenu);
	}
		
	
	// Update is called once per frame
	void Update () {
	



		// On Android the back key arrives as Escape.
		if (Input.GetKey(KeyCode.Escape))
		{

			Application.Quit ();
		}

		// Polled every frame, so the reward button is visible only while an ad is ready.
		if (UnityEngine.Advertisements.Advertisement.IsReady ()) 
		{
			
			watchVideoButton.SetActive (true);

		} else 
		{
			
			watchVideoButton.SetActive (false);
		
		}



		Buses[minbuttonNum].transform.Rotate(0.0f,rotationSpeed*Time.deltaTime,0.0f);
		stage.transform.Rotate(0.0f,rotationSpeed*Time.deltaTime,0.0f);


	}

	void hideallBuses()
	{

		foreach (GameObject bus in Buses) 
		{

			bus.SetActive (false);
		}

	}

	public void LeftButtonDown()
	{

		// Wraps from below 0 to 3, while RightButtonDown wraps from above 3 to 0, so Buses must
		// hold at least four entries.
		minbuttonNum--;
		isButtonClicked = false;

		if (minbuttonNum < 0) 
		{
			minbuttonNum = 3;
		}

		hideallBuses ();
		Buses [minbuttonNum].SetActive (true);
        BusStatus(minbuttonNum + 1);

	}

	public void LeftButtonUp()
	{

	}

	public void RightButtonDown()
	{
		minbuttonNum++;
		if (minbuttonNum > 3) {
			minbuttonNum = 0;
		}
		hideallBuses ();
		Buses [minbuttonNum].SetActive (true);
		isButtonClicked = false;

		BusStatus (minbuttonNum + 1);

	}

	public void RightButtonUp()
	{
	}

	/// <summary>
	/// Takes a one-based bus number. For bus 2 and up, status 0 shows the lock, the coin and the
	/// price from busPrices[busNumber-2], and status 1 shows the owned state; any other stored
	/// value changes nothing. Bus 1 always shows the owned state.
	/// </summary>
	void BusStatus(int busNumber)
	{

		if (busNumber != 1) 
		{
			int x = PlayerPrefs.GetInt ("Bus" + busNumber + "Status");
			if (x == 0) 
			{
				print (PlayerPrefs.GetInt ("Bus" + busNumber + "Status"));

				Locked.SetActive (true);
                selectButton.SetActive (false);
				ownedImage.SetActive (false);

				demoCoin.SetActive (true);
                BusPriceText.text = "" + busPrices[busNumber - 2];

			} 
			else if(x==1)
			{
	
				print (PlayerPrefs.GetInt ("Bus" + busNumber + "Status"));

                HideLockAndResetPriceAfterInApp();

			}

		} 
		else 
		{
			if (busNumber == 1) {

                HideLockAndResetPriceAfterInApp();

			}
		}

	}

	public void UnlockAllEverything()
	{

		Cheat ();

        HideLockAndResetPriceAfterInApp();
	}

    /// <summary>
    /// Returns the selection UI to the owned state: coin hidden, owned badge shown, lock hidden,
    /// select button shown and price cleared.
    /// </summary>
    void HideLockAndResetPriceAfterInApp()
    {
		print ("calllllslslslslslls");
        if (demoCoin)
            demoCoin.SetActive(false);
        else if (demoCoin != null)
            GameObject.Find("coinImage").SetActive(false);

        if (ownedImage)
            ownedImage.SetActive(true);
        else if (ownedImage != null)
            GameObject.Find("owned").SetActive(true);

        if (Locked)
            Locked.SetActive(false);
        else if (Locked != null)
            GameObject.Find("locked").SetActive(false);

        if (selectButton)
            selectButton.SetActive(true);
        else if (selectButton != null)
            GameObject.Find("play").SetActive(true);

        if (BusPriceText)
            BusPriceText.text = "";
        else if (BusPriceText != null)
            GameObject.Find("BusPrice").GetComponent<Text>().text = "";
    }


	public void SelectButtonClicked()
	{
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		// A missing key reads as 0, so bus 1 (index 0) gets through only by the second test.
		int bus = PlayerPrefs.GetInt ("Bus" + (minbuttonNum + 1) + "Status");

		if (bus == 1 || minbuttonNum == 0) 
		{
			print ("playButtonClicked and bus " + minbuttonNum);
			// Stored one-based; GameplayScript.Start activates Buses[SelectedBus-1].
			PlayerPrefs.SetInt ("SelectedBus", minbuttonNum + 1);

			print (PlayerPrefs.GetInt ("SelectedBus"));

			GameObject.Find ("Loading").GetComponent <Image>().enabled = true;

			// The interstitial runs at 1s and the scene loads at 2s, while the Loading image
			// covers the screen.
			Invoke ("AdsCalling", 1f);
			Invoke ("CallingToNExtLevel", 2f);

		}

	}

	void CallingToNExtLevel()
	{
		Application.LoadLevel ("LevelSelection");
	}

	void AdsCalling()
	{
		FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
	}


	public void UnlockedButtonClicked()
	{
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // The price index is the bus number minus 2, as in BusStatus: the third bus (minbuttonNum
        // 2) costs busPrices[1].
        print("unlocked Clicked" + busPrices[minbuttonNum + 1 - 2]);

		int usercash = PlayerPrefs.GetInt ("UserCash", 0);

        // Either dialog hides the lock. OkButtonNotEnoughCash and NoButtonClickedBuyDialog show it
        // again, but the Yes path leaves it hidden.
        if (usercash >= busPrices[minbuttonNum + 1 - 2])
        {

			BuyDialog.SetActive (true);

			HideLockedButtons();
			
		} 
		else 
		{

			NotEnoughCashDialog.SetActive (true);

			HideLockedButtons();
			
		}
	}

	void HideLockedButtons()
	{

		Locked.SetActive (false);

	}

	public void OkButtonNotEnoughCash()
	{
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        NotEnoughCashDialog.SetActive (false);

		ShowLockedButtons ();
	}

	public void NoButtonClickedBuyDialog()
	{

        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        BuyDialog.SetActive (false);

		ShowLockedButtons ();


	}

	public void YesButtonClickedBuyDialog()
	{

        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        BuyDialog.SetActive (false);

		// Ownership is written before cash is taken, for example 3000 minus a price of 2000 leaves
		// 1000. Save then writes both values to disk at once.
		PlayerPrefs.SetInt ("Bus" + (minbuttonNum+1) + "Status", 1);

		int usercash = PlayerPrefs.GetInt ("UserCash");
        usercash -= busPrices[minbuttonNum + 1 - 2];

		PlayerPrefs.SetInt ("UserCash", usercash);
        PlayerPrefs.Save();

		this.usercash.text = usercash + "";

		BusPriceText.text = "";

		demoCoin.SetActive (false);

		selectButton.SetActive (true);

		ownedImage.SetActive (true);

	}

	void ShowLockedButtons()
	{

		Locked.SetActive (true);

	}

	public void ShowRateUsDialogue()
	{
		RateUsDialogue.SetActive (true);
	}

	public void LikeButtonClicked()
	{

        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Application.OpenURL ("market://details?id=com.examplestudio.parking.obstacle.course");
	}

	public void LaterButtonClicked()
	{

        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        RateUsDialogue.SetActive(false);
	}

	public void backButtonClicked()
	{

        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Application.LoadLevel ("MainMenu");

	}

	public void watchvideobutton()
	{

        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo")) 
		{
			var options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleShowResult };
			UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);

		} 
	}

	/// <summary>
	/// Only a finished ad pays 500 cash; a skipped or failed ad pays nothing.
	/// </summary>
	void HandleShowResult (UnityEngine.Advertisements.ShowResult result)
	{
		switch (result) {
		case UnityEngine.Advertisements.ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");

			int usercash = PlayerPrefs.GetInt ("UserCash");

			usercash = usercash + 500;

			PlayerPrefs.SetInt ("UserCash", usercash);

			UserCashText.text = usercash + "";

			break;
		case UnityEngine.Advertisements.ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case UnityEngine.Advertisements.ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}






}
