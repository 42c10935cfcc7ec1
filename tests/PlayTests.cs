/*
 * Each fact starts from MainMenu, loads the scene it needs and drives it with the example's
 * commands. It then checks labels, active objects, prefs, Time.timeScale and printed lines. Every
 * click adds one frame of 1/64 s and every wait is rounded to whole frames, so many expected
 * numbers are counted in frames.
 */
using System;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Plays each part of the game once, as a player would.
/// </summary>
public class PlayTests : GameTest
{
    [Fact]
    public void MenuCameraGlidesToTheNewMount()
    {
        // One frame after the click the camera is at x 0.4, having covered 4% of the 10 units
        // toward ModeMount. The wait adds 64 frames, 65 in all, so x becomes 10 × (1 − 0.96^65).
        Do("click MainCamera setMount ModeMount");
        Assert.Equal(0.4f, Find("MainCamera").transform.position.x, 3);
        Do("wait 1");
        Assert.Equal(10 * (1 - MathF.Pow(0.96f, 65)), Find("MainCamera").transform.position.x, 3);
    }

    [Fact]
    public void MenuButtonsLoadScenesAndOpenStores()
    {
        Do("click Menu garageButtonClicked");
        Assert.Equal("BusSelection", Scene);
        // Each button leaves the menu, so MainMenu is reloaded before the next one.
        Load("MainMenu");
        Do("click Menu missionbuttonclicked");
        Assert.Equal("LevelSelection", Scene);
        Load("MainMenu");
        Do("click Menu rateusbutton", "click Menu moreapps");
        Assert.Contains("Open https://itunes.apple.com/", Output);
        Assert.Contains("Open https://play.google.com/store/apps/developer", Output);
    }

    [Fact]
    public void ModePanelShowsProgressAndStoresTheMode()
    {
        // Prefs are read when a scene loads, so they are set before Load.
        PlayerPrefs.SetInt("UserCash", 700);
        PlayerPrefs.SetInt("CurrentLevel", 4);
        Load("MainMenu");
        Assert.Equal("700", Text("ModeCash"));
        Assert.Equal("4/30", Text("ModeLevels"));
        foreach (var (button, mode) in new[] { ("easy", 1), ("normal", 2), ("hard", 3) })
        {
            Load("MainMenu");
            // Button methods are named easymodeButtonClicked and so on; each click leaves the
            // menu, hence the reload every time.
            Do("click ModePanel " + button + "modeButtonClicked");
            Assert.Equal(mode, PlayerPrefs.GetInt("ModeSelection"));
            Assert.Equal("LevelSelection", Scene);
        }
        Load("MainMenu");
        Do("click ModePanel moreAppClicked", "click ModePanel backButtonClicked");
        Assert.Contains("Open https://play.google.com/", Output);
        Assert.Equal("BusSelection", Scene);
    }

    [Fact]
    public void QuitButtonAndEscapeInTheGarageEndTheGame()
    {
        Do("click Quit quitOnClick");
        Load("BusSelection");
        Do("key Escape");
        // Counts exact "Quit" lines: one from the Quit button and one from Escape held for a frame
        // in the garage.
        Assert.Equal(2, Output.Split('\n').Count(line => line.Trim() == "Quit"));
    }

    [Fact]
    public void DisplayVehicleSpinsThirtyDegreesASecond()
    {
        var yaw = Yaw("DisplayBus");
        Do("wait 1");
        // 64 frames of 1/64 s make one second, so the bus turns 30 degrees.
        Assert.Equal(30, Yaw("DisplayBus") - yaw, 2);
    }

    [Fact]
    public void GarageOpens()
    {
        PlayerPrefs.SetInt("UserCash", 300);
        PlayerPrefs.SetInt("CurrentLevel", 3);
        Load("BusSelection");
        // The garage's cash label has a leading space, unlike the one on the mode panel.
        Assert.Equal(" 300", Text("Cash"));
        Assert.Equal("3/10", Text("Levels"));
        Assert.True(Active("Bus1") && !Active("Bus2") && Active("WatchVideo"));
        Assert.Contains("Chartboost interstitial cached", Output);
        Assert.DoesNotContain("Chartboost interstitial shown", Output);
        var (bus, stage) = (Yaw("Bus1"), Yaw("Stage"));
        Do("wait 1");
        Assert.Contains("Chartboost interstitial shown", Output);
        // Over one second both Bus1 and Stage turn 20 degrees, and the cached interstitial gets
        // shown.
        Assert.Equal(20, Yaw("Bus1") - bus, 2);
        Assert.Equal(20, Yaw("Stage") - stage, 2);
        Advertisement.ready = false;
        Load("BusSelection");
        Assert.False(Active("WatchVideo"));
        // With no ad ready, WatchVideo is hidden, and the store is initialized only once over both
        // loads.
        Assert.Single(Output.Split('\n'), line => line.Trim() == "Store initialized");
    }

    [Fact]
    public void GarageBrowsesLockedAndOwnedVehicles()
    {
        // Bus3Status 1 marks Bus3 as owned.
        PlayerPrefs.SetInt("Bus3Status", 1);
        Load("BusSelection");
        Do("click Garage RightButtonDown");
        Assert.True(Active("Bus2") && !Active("Bus1"));
        Assert.True(Active("locked") && Active("coinImage") && !Active("owned") && !Active("play"));
        Assert.Equal("1000", Text("BusPrice"));
        // From Bus2, two steps left wrap past Bus1 round to Bus4.
        Do("click Garage LeftButtonDown", "click Garage LeftButtonDown");
        Assert.True(Active("Bus4"));
        Assert.Equal("3000", Text("BusPrice"));
        Do("click Garage LeftButtonDown");
        Assert.True(Active("Bus3") && Active("owned") && Active("play") && !Active("locked") && !Active("coinImage"));
        // An owned bus shows no price.
        Assert.Equal("", Text("BusPrice"));
    }

    [Fact]
    public void GarageBuysAVehicle()
    {
        PlayerPrefs.SetInt("UserCash", 1500);
        Load("BusSelection");
        Do("click Garage RightButtonDown", "click Garage UnlockedButtonClicked");
        // Bus2 costs 1000, and the BuyDialog replaces the locked icon while it is open.
        Assert.True(Active("BuyDialog") && !Active("locked"));
        Do("click Garage NoButtonClickedBuyDialog");
        Assert.True(!Active("BuyDialog") && Active("locked"));
        Do("click Garage UnlockedButtonClicked", "click Garage YesButtonClickedBuyDialog");
        Assert.Equal(1, PlayerPrefs.GetInt("Bus2Status"));
        // 1500 − 1000 leaves 500, which is less than Bus3's 2000, so the next buy gets
        // NotEnoughCash.
        Assert.Equal(500, PlayerPrefs.GetInt("UserCash"));
        Assert.Equal("500", Text("Cash"));
        Assert.True(Active("owned") && Active("play") && !Active("BuyDialog"));
        Do("click Garage RightButtonDown", "click Garage UnlockedButtonClicked");
        Assert.True(Active("NotEnoughCash") && !Active("locked"));
        Do("click Garage OkButtonNotEnoughCash");
        Assert.True(!Active("NotEnoughCash") && Active("locked"));
    }

    [Fact]
    public void GarageSelectsOnlyAnOwnedVehicle()
    {
        Load("BusSelection");
        // Bus2 is locked, so selecting it stores nothing and the garage is still open three
        // seconds later.
        Do("click Garage RightButtonDown", "click Garage SelectButtonClicked", "wait 3");
        Assert.Equal("BusSelection", Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedBus"));
        Do("click Garage LeftButtonDown", "click Garage SelectButtonClicked");
        // SelectedBus holds the bus number, with Bus1 giving 1.
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedBus"));
        Assert.True(Image("Loading").enabled);
        // The interstitial comes within the first second, and the scene changes within the second.
        Do("wait 1");
        Assert.Contains("Google interstitial shown", Output);
        Assert.Equal("BusSelection", Scene);
        Do("wait 1");
        Assert.Equal("LevelSelection", Scene);
    }

    [Fact]
    public void UnlockAllTakesACompletedPurchaseOnly()
    {
        Load("BusSelection");
        Load("BusSelection");
        // Loading twice must leave a single purchase handler from a garage script, so the one from
        // the first load was dropped.
        Assert.Single(StoreEvents.OnItemPurchased.GetInvocationList(), handler => handler.Target is HorizontalScrollSnapTest);
        Do("click Garage UnlockAllButtonClicked", "click Garage RightButtonDown");
        Assert.Contains("not completed", Output);
        // The purchase doesn't complete, so Bus2 stays locked.
        Assert.True(Active("locked") && Active("UnlockAll"));
        // Raising the event by hand with the lifetime product unlocks every bus: UnlockAll goes
        // away and the current bus becomes playable.
        StoreEvents.OnItemPurchased(new PurchasableVirtualItem(SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID), "");
        Assert.True(!Active("UnlockAll") && !Active("locked") && Active("play"));
        Do("click Garage RightButtonDown");
        Assert.True(Active("Bus3") && Active("owned") && !Active("locked"));
        Do("click Garage SelectButtonClicked");
        Assert.Equal(3, PlayerPrefs.GetInt("SelectedBus"));
    }

    [Fact]
    public void RewardedVideoAddsCash()
    {
        PlayerPrefs.SetInt("UserCash", 100);
        Load("BusSelection");
        Do("click Garage watchvideobutton");
        // A finished video adds 500, so 100 becomes 600.
        Assert.Equal(600, PlayerPrefs.GetInt("UserCash"));
        Assert.Equal("600", Text("Cash"));
    }

    [Fact]
    public void RateUsDialog()
    {
        Load("BusSelection");
        Do("click Garage ShowRateUsDialogue");
        Assert.True(Active("RateUs"));
        // Like opens the store page, and Later closes the dialog.
        Do("click Garage LikeButtonClicked", "click Garage LaterButtonClicked");
        Assert.Contains("Open market://details?id=", Output);
        Assert.False(Active("RateUs"));
        Do("click Garage backButtonClicked");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void LevelSelectionUnlocksAndLoadsLevels()
    {
        Load("LevelSelection");
        Assert.False(Active("Lock1"));
        // Range(2, 9) covers Lock2 to Lock10.
        Assert.True(Enumerable.Range(2, 9).All(i => Active("Lock" + i)));
        // Button 2 sets CurrentLevel to 3 and loads Level 3, so the buttons count from 0.
        Do("click Levels LevelButtonClicked 2");
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal("Level 3", Scene);
        Load("LevelSelection");
        Do("click Levels BackButtonClicked");
        // Back shows a Unity ad before the garage.
        Assert.Contains("Unity ad shown", Output);
        Assert.Equal("BusSelection", Scene);
    }

    [Fact]
    public void LevelStartsAfterTheObjective()
    {
        PlayerPrefs.SetInt("SelectedBus", 2);
        PlayerPrefs.SetInt("CurrentLevel", 2);
        Load("Level 2");
        // Instantiate names the copy after the loaded object, with "(Clone)" added.
        Assert.True(Active("Forklift Cargo Game ENV 1(Clone)"));
        // SelectedBus 2 shows only Bus2.
        Assert.True(!Active("Bus1") && Active("Bus2") && !Active("Bus3"));
        Assert.True(Active("Objective") && !Active("Left") && !Active("Right") && !Active("SteeringWheel"));
        Do("click Objective OkButtonClicked");
        Assert.True(GameplayScript.isGameStarted);
        // Confirming shows Left and Right but not SteeringWheel.
        Assert.True(!Active("Objective") && Active("Left") && Active("Right") && !Active("SteeringWheel"));
        PlayerPrefs.SetInt("CurrentLevel", 1);
        Load("Level 1");
        // SelectedBus is still 2 here, so Bus1 stays hidden.
        Assert.False(Active("Bus1"));
        Do("wait 1");
        // Without confirming the objective, the timer text stays empty.
        Assert.Equal("", Text("Time"));
    }

    [Fact]
    public void TimerCountsDownPausesAndRunsOut()
    {
        StartLevel(1);
        Do("wait 1");
        // 120 s minus the first second reads "1 : 58".
        Assert.Equal("1 : 58", Text("Time"));
        PauseMenuScript.isGamePaused = true;
        Do("wait 5");
        // While paused, five seconds change nothing.
        Assert.Equal("1 : 58", Text("Time"));
        PauseMenuScript.isGamePaused = false;
        Do("wait 118");
        // 1 + 118 unpaused seconds are not yet enough for time-up; one more second is.
        Assert.False(Active("TimeUpDialog"));
        Do("wait 1");
        Assert.True(Active("TimeUpDialog"));
    }

    [Fact]
    public void LifterMovesTheForkWhileHeld()
    {
        StartLevel(1);
        Do("click LifterButtons LifterUpPointerDown", "wait 1", "click LifterButtons LifterRelease", "wait 1");
        // The fork rises 1.5 units a second, which is 1.5/64 a frame. The pointer-down click's
        // frame plus 64 frames give 65 steps, and after the release it stays put.
        Assert.Equal(0.04f + 65 * 1.5f / 64, Find("Fork").transform.localPosition.y, 3);
        Do("click LifterButtons LifterDownPointerDown", "wait 0.5");
        // Going down for the click's frame plus 32 frames is 33 steps, taking it from 65 to 32.
        Assert.Equal(0.04f + 32 * 1.5f / 64, Find("Fork").transform.localPosition.y, 3);
    }

    [Fact]
    public void ForkPicksUpTheLoadCar()
    {
        StartLevel(1);
        // Entering with Fork, tagged Fork, shows no hint, while ForkTips, tagged ForkCollider,
        // does.
        Do("enter LoadZone Fork");
        Assert.False(Active("LiftHint"));
        Do("enter LoadZone ForkTips");
        Assert.True(Active("LiftHint"));
        Do("exit LoadZone ForkTips");
        Assert.False(Active("LiftHint"));
        // Once picked up, the load is found by the name LoadCar under Fork, with its collider off,
        // the car pointer hidden and the camera looking at the set position.
        Do("enter Fork CargoCar");
        var load = Find("LoadCar");
        Assert.Equal("Fork", load.transform.parent.name);
        Assert.False(load.GetComponent<BoxCollider>().enabled);
        Assert.False(Active("CarPointer"));
        var look = UnityEngine.Object.FindObjectOfType<SmootthhLook>();
        Assert.True(!look.car && look.pos);
        Do("enter Fork ParkedCar", "hit Fork ParkedCar");
        // The wrong car prints Collision both on the trigger and on the hit.
        Assert.Equal(2, Output.Split('\n').Count(line => line.Trim() == "Collision"));
    }

    [Fact]
    public void ParkingFillsThenCompletesTheLevel()
    {
        // With totalLevels at 2 and level 2 played, completing the level raises it to 3.
        PlayerPrefs.SetInt("totalLevels", 2);
        PlayerPrefs.SetInt("UserCash", 100);
        StartLevel(2);
        Do("enter Parking Forklift", "wait 1");
        // The fill rises 1/128 a frame, so 65 frames give 0.508.
        Assert.InRange(Image("ParkingFill").fillAmount, 0.5f, 0.52f);
        Do("exit Parking Forklift");
        // Leaving hides the fill, and coming back restarts it at one frame's 1/128.
        Assert.False(Active("ParkingFill"));
        Do("enter Parking Forklift");
        Assert.Equal(1f / 128, Image("ParkingFill").fillAmount);
        // 2.1 s is 134 frames, past the 128 needed, so the forklift is frozen and its buttons
        // hidden.
        Do("wait 2.1");
        Assert.True(Find("Forklift").GetComponent<Rigidbody>().isKinematic);
        Assert.False(Active("Left") || Active("Right"));
        var yaw = Yaw("CoM");
        Do("wait 1");
        // CoM turns 30 degrees a second.
        Assert.Equal(30, Yaw("CoM") - yaw, 2);
        Do("wait 2");
        Assert.True(Image("LevelCompleted").enabled);
        Do("wait 2");
        Assert.True(Image("PleaseWait").enabled && Active("Spinner") && !Image("LevelCompleted").enabled);
        Assert.DoesNotContain("Google interstitial shown", Output);
        Do("wait 1");
        Assert.Contains("Google interstitial shown", Output);
        Do("wait 1");
        Assert.True(Active("CompleteDialog") && !Image("PleaseWait").enabled);
        Assert.Equal("1000", Text("Reward"));
        // The reward of 1000 takes the cash from 100 to 1100, and time ends up stopped.
        Assert.Equal(1100, PlayerPrefs.GetInt("UserCash"));
        Assert.Equal(3, PlayerPrefs.GetInt("totalLevels"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void FailShowsTheBannerAdAndDialog()
    {
        StartLevel(1);
        // The fail banner is followed two seconds later by PleaseWait, a second after that by the
        // interstitial, and a second after that by the dialog, with time stopped.
        Do("click Gameplay GameFailforAdsCalling");
        Assert.True(Image("LevelFailed").enabled);
        Do("wait 2");
        Assert.True(Image("PleaseWait").enabled && !Image("LevelFailed").enabled);
        Do("wait 1");
        Assert.Contains("Google interstitial shown", Output);
        Do("wait 1");
        Assert.True(Active("FailDialog") && !Active("Left"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CompleteDialogButtons()
    {
        // Each button is tried on a fresh Level 1 with the complete dialog shown, and every one
        // restores time scale 1.
        foreach (var (button, scene) in new[] { ("HomeButtonClicked", "MainMenu"), ("restartButtonClicked", "Level 1"),
            ("missionbuttonclicked", "LevelSelection"), ("garageButtonClicked", "BusSelection"), ("NextButtonClicked", "Level 2") })
        {
            StartLevel(1);
            Do("click Gameplay ShowGameComplete", "click CompleteDialog " + button);
            Assert.Equal(scene, Scene);
            Assert.Equal(1, Time.timeScale);
        }
        // StartLevel resets CurrentLevel to 1 each time, so the 2 comes from NextButtonClicked,
        // which is tried last.
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        StartLevel(1);
        Do("click Gameplay ShowGameComplete", "click CompleteDialog rateusbutton", "click CompleteDialog moreapps");
        Assert.Contains("Open https://itunes.apple.com/", Output);
        Assert.Contains("Open https://play.google.com/", Output);
    }

    [Fact]
    public void FailDialogRestartsOrGoesHome()
    {
        StartLevel(1);
        Do("click Gameplay ShowGameOver", "click FailDialog RestartButtonClicked");
        Assert.Equal("Level 1", Scene);
        // Restarting reloads Level 1 with the objective shown again.
        Assert.True(Active("Objective"));
        Assert.Equal(1, Time.timeScale);
        Do("click Gameplay ShowGameOver", "click FailDialog HomeButtonClicked");
        Assert.Contains("Unity ad shown", Output);
        Assert.Equal("MainMenu", Scene);
        // With no Unity ad ready, Home shows the Google interstitial instead.
        Advertisement.ready = false;
        StartLevel(1);
        Do("click Gameplay ShowGameOver", "click FailDialog HomeButtonClicked");
        Assert.Contains("Google interstitial shown", Output);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void CraneRunsWhileDownWasPressed()
    {
        StartLevel(1);
        var crane = Find("Crane").GetComponent<Animator>();
        // The crane's Animator runs only between press and release.
        Assert.False(crane.enabled);
        Do("click Crane pointerDownPlayDown");
        Assert.True(crane.enabled);
        Do("click Crane pointerUpPlayUp");
        Assert.False(crane.enabled);
    }

    [Fact]
    public void BarrierOpensThenTheTrainFallsSilent()
    {
        StartLevel(1);
        Do("click Barrier openGates");
        Assert.True(Find("Gate1").GetComponent<Animator>().enabled && Find("Gate2").GetComponent<Animator>().enabled);
        // Counting frames, the train sound is still on after 187 frames (the click's frame plus
        // 186, about 2.92 s) and off after 200 (3.125 s).
        Do("wait 2.9");
        Assert.True(Find("Train").GetComponent<AudioSource>().enabled);
        Do("wait 0.2");
        Assert.False(Find("Train").GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void ArrowFollowsItsTarget()
    {
        StartLevel(1);
        // With the Arrow at (0, 3, 0) and Parking at (10, 0, 10), atan2(10, 10) gives 45 degrees.
        Assert.Equal(45, Yaw("Arrow"), 2);
        Find("Parking").transform.position = new Vector3(-10, 3, 0);
        Do("wait 0.1");
        // Parking moved to (-10, 3, 0) lies along −x, so after 6 frames the arrow faces −90.
        Assert.Equal(-90, Yaw("Arrow"), 2);
    }
}
