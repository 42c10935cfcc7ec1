/*
 * Fills Engine.Scenes with builders in build order: MainMenu at index 0, BusSelection at 1,
 * LevelSelection at 2, and Level 1 to Level 10 at 3 to 12. Application.LoadLevel clears the old
 * objects and calls a builder. The builder makes objects through the small helpers below and sets
 * the scripts' public fields, and the next frame gives those scripts Awake and Start. Objects made
 * inactive, along with their children, stay out of Find and out of the frame until a script shows
 * them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, in build order, each built with the objects its scripts look up by name or
/// tag or are wired to through their public fields.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Clearing first lets Start run again, as each test does, without adding the scenes twice.
        Engine.Scenes.Clear();
        Engine.Scenes.Add(("MainMenu", MainMenu));
        Engine.Scenes.Add(("BusSelection", BusSelection));
        Engine.Scenes.Add(("LevelSelection", LevelSelection));
        // All ten levels use one builder, so every Level scene gets the same objects.
        for (int n = 1; n <= 10; n++)
            Engine.Scenes.Add(("Level " + n, Level));
    }

    /// <summary>
    /// The parent setter keeps the world position, so a child made here stays at the world origin.
    /// For example, a marker under Parking at (10, 0, 10) gets local position (-10, 0, -10). Solid
    /// sets localPosition afterwards to place a child relative to its parent.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Names count from 1: Row("Bus", 4, ...) makes Bus1 to Bus4.
    /// </summary>
    static GameObject[] Row(string name, int count, bool active, GameObject parent = null) =>
        Enumerable.Range(1, count).Select(i => Make(name + i, parent, active)).ToArray();

    static Text Label(string name, GameObject parent = null) => Make(name, parent).AddComponent<Text>();

    /// <summary>
    /// The object can be active while its Image is off; the tests check Image.enabled on Loading,
    /// PleaseWait and the level banners.
    /// </summary>
    static Image Picture(string name, bool enabled, bool active = true)
    {
        var image = Make(name, null, active).AddComponent<Image>();
        image.enabled = enabled;
        return image;
    }

    /// <summary>
    /// For example, Fork at local (0, 0.04, 2) under the Forklift at the origin, and ForkTips at
    /// (0, 0, 1) under the Fork, puts the tips at world (0, 0.04, 3).
    /// </summary>
    static GameObject Solid(string name, string tag, GameObject parent, float x, float y, float z)
    {
        var o = Make(name, parent, true, tag);
        o.AddComponent<BoxCollider>();
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    /// <summary>
    /// Returns the component, so a caller uses .gameObject to reach the object.
    /// </summary>
    static T With<T>(string name, bool active = true) where T : Component, new() => Make(name, null, active).AddComponent<T>();

    static void MainMenu()
    {
        var mount = Make("ModeMount");
        // The camera starts at MainMount at the origin, so a setMount to ModeMount at (10, 2, 5)
        // moves it along x toward 10.
        mount.transform.position = new Vector3(10, 2, 5);
        mount.transform.Rotate(0, 90, 0);
        With<MenuCamControl>("MainCamera").currentMount = Make("MainMount").transform;
        With<GameCompleteScript>("Menu");
        var panel = With<ModeSelectionHandlerScript>("ModePanel");
        panel.usercashText = Label("ModeCash");
        panel.levelText = Label("ModeLevels");
        With<ExitOnclickScript>("Quit");
        With<BusRotation>("DisplayBus");
    }

    static void BusSelection()
    {
        With<AudioSource>("buttonclick");
        Picture("Loading", false);
        With<GoogleMobileAdsDemoScript>("Ads");
        var garage = With<HorizontalScrollSnapTest>("Garage");
        garage.stage = Make("Stage");
        garage.Buses = Row("Bus", 4, false);
        garage.watchVideoButton = Make("WatchVideo");
        // One label serves both fields, so a write through either lands on Cash.
        garage.UserCashText = garage.usercash = Label("Cash");
        garage.Locked = Make("locked");
        // There are three prices for four buses; the tests read 1000 on Bus2 and 3000 on Bus4.
        garage.busPrices = new[] { 1000, 2000, 3000 };
        garage.BusPriceText = Label("BusPrice");
        garage.selectButton = Make("play");
        garage.ownedImage = Make("owned");
        garage.demoCoin = Make("coinImage");
        garage.LevelCompletedText = Label("Levels");
        // The three dialogs start hidden.
        garage.BuyDialog = Make("BuyDialog", null, false);
        garage.NotEnoughCashDialog = Make("NotEnoughCash", null, false);
        garage.RateUsDialogue = Make("RateUs", null, false);
        garage.anim = With<Animator>("GarageCamera");
        garage.UnlockAllBtn = Make("UnlockAll");
    }

    static void LevelSelection()
    {
        With<AudioSource>("buttonclick");
        Picture("Loading", false);
        With<LevelSelectionScript>("Levels").locks = Row("Lock", 10, true);
    }

    static void Level()
    {
        With<AudioSource>("buttonclick");
        // Spinner is an inactive child of PleaseWait's object, whose Image starts off even though
        // the object itself is active.
        Make("Spinner", Picture("PleaseWait", false).gameObject, false);
        Picture("LevelFailed", false);
        Picture("LevelCompleted", false);
        With<GoogleMobileAdsDemoScript>("Ads");
        var camera = With<EVP.VehicleCameraController>("Camera").gameObject;
        camera.AddComponent<SmootthhLook>();

        var forklift = Solid("Forklift", "Player", null, 0, 0, 0);
        forklift.AddComponent<EVP.VehicleController>();
        forklift.AddComponent<Rigidbody>();
        Make("CoM", forklift);
        var fork = Solid("Fork", "Fork", forklift, 0, 0.04f, 2);
        Solid("ForkTips", "ForkCollider", fork, 0, 0, 1);
        fork.AddComponent<LifterScript>().carPointer = Make("CarPointer");
        fork.AddComponent<ForkTriggerWrongCars>();
        With<SlideLifterController>("LifterButtons");

        var hint = Make("LiftHint", null, false);
        // The zone sits at (0, 0, 6), just past the fork tips at z 3, and the LiftHint it is given
        // starts hidden.
        Solid("LoadZone", "Untagged", null, 0, 0, 6).AddComponent<ForkCollision>().LiftCarFromRightSide = hint;
        // The tests tell the load and the wrong car apart by these tags, LoadCar and WrongCars.
        Solid("CargoCar", "LoadCar", null, 0, 0, 7);
        Solid("ParkedCar", "WrongCars", null, -6, 0, 7);

        var parking = Solid("Parking", "Untagged", null, 10, 0, 10);
        Row("Marker", 3, true, parking);
        // The fill's object starts inactive, with fillAmount 0.
        var fill = Picture("ParkingFill", true, false);
        fill.fillAmount = 0;
        parking.AddComponent<ParkingPositionScript>().parkingImage = fill;
        var arrow = With<ArrowCarScript>("Arrow");
        // From (0, 3, 0), the Parking target at (10, 0, 10) lies at a heading of 45 degrees.
        arrow.transform.position = new Vector3(0, 3, 0);
        arrow.target = parking.transform;

        With<ControlAnimation>("Crane").gameObject.AddComponent<Animator>();
        var barrier = With<OpenBarrier>("Barrier");
        barrier.phatak1 = With<Animator>("Gate1");
        barrier.phatak2 = With<Animator>("Gate2");
        // Both gates' Animators start off.
        barrier.phatak1.enabled = barrier.phatak2.enabled = false;
        barrier.trainSound = With<AudioSource>("Train");

        var game = With<GameplayScript>("Gameplay");
        game.GameButtons = new[] { Make("Left"), Make("Right"), Make("SteeringWheel") };
        game.Buses = Row("Bus", 4, false);
        game.TimeText = Label("Time");
        // The tests expect time-up after 120 unpaused seconds.
        game.LevelTime = 120;
        game.GameCompleteDialog = With<GameCompleteScript>("CompleteDialog", false).gameObject;
        // Reward sits under the inactive CompleteDialog, so it stays hidden along with it.
        game.RewardText = Label("Reward", game.GameCompleteDialog);
        game.GameFailDialog = With<GameFailScript>("FailDialog", false).gameObject;
        game.GameFailDialogTimeUp = With<GameFailScript>("TimeUpDialog", false).gameObject;
        var objective = With<ObjectiveDialogScript>("Objective");
        // The Objective object is its own dialog.
        objective.ObjectiveDialog = objective.gameObject;
    }
}
