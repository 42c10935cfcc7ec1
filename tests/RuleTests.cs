/*
 * xUnit tests that drive game scenes through the GameTest helpers to check scoring, unlocking,
 * carousel, timer, controls and forklift rules. Each test seeds PlayerPrefs, loads a scene or
 * level, scripts clicks, trigger entries and waits with Do, then asserts on UI text, active
 * objects or saved prefs. Do takes its steps in order, so the sequence within one call matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that play rests on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void CarouselWrapsRightAndBuysAtTheExactPrice()
    {
        PlayerPrefs.SetInt("UserCash", 2000);
        Load("BusSelection");
        // From the first bus, two right presses reach a bus whose shown price is exactly the
        // seeded 2000 cash.
        Do("click Garage RightButtonDown", "click Garage RightButtonDown");
        Assert.Equal("2000", Text("BusPrice"));
        Do("click Garage UnlockedButtonClicked");
        Assert.True(Active("BuyDialog"));
        // Four right presses in all land back on Bus1 with Bus4 hidden, which shows that the
        // carousel wraps.
        Do("click Garage NoButtonClickedBuyDialog", "click Garage RightButtonDown", "click Garage RightButtonDown");
        Assert.True(Active("Bus1") && !Active("Bus4") && Active("play") && !Active("locked"));
    }

    [Fact]
    public void SavedLevelsBeyondTheButtonsUnlockAllTen()
    {
        PlayerPrefs.SetInt("totalLevels", 15);
        Load("LevelSelection");
        // A saved count of 15 is above the ten buttons, yet every Lock1 to Lock10 must still be
        // hidden.
        Assert.True(Enumerable.Range(1, 10).All(i => !Active("Lock" + i)));
    }

    [Fact]
    public void ReplayingAnEarlierLevelPaysWithoutUnlocking()
    {
        PlayerPrefs.SetInt("totalLevels", 3);
        StartLevel(1);
        Do("click Gameplay ShowGameComplete");
        // Replaying level 1 when three are unlocked adds 500 cash but leaves totalLevels at 3.
        Assert.Equal(500, PlayerPrefs.GetInt("UserCash"));
        Assert.Equal(3, PlayerPrefs.GetInt("totalLevels"));
    }

    [Fact]
    public void NextAfterTheTenthLevelGoesToTheGarage()
    {
        StartLevel(10);
        Do("click Gameplay ShowGameComplete", "click CompleteDialog NextButtonClicked");
        Assert.Equal("BusSelection", Scene);
        // CurrentLevel becomes 11 even though the Next button leads to the garage.
        Assert.Equal(11, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void TimeShowsMinutesAndPaddedSeconds()
    {
        PlayerPrefs.SetInt("CurrentLevel", 1);
        Application.LoadLevel("Level 1");
        // Setting 65.5 seconds must show as 1 : 05, with the fraction dropped and the seconds
        // padded to two digits.
        Object.FindObjectOfType<GameplayScript>().LevelTime = 65.5f;
        // One engine frame runs before the objective is dismissed.
        Engine.Frame(Program.Step);
        Do("click Objective OkButtonClicked");
        Assert.Equal("1 : 05", Text("Time"));
    }

    [Fact]
    public void ControlsChooseTheButtons()
    {
        PlayerPrefs.SetInt("Controls", 1);
        StartLevel(1);
        Assert.True(!Active("Left") && !Active("Right") && Active("SteeringWheel"));
        PlayerPrefs.SetInt("Controls", 3);
        StartLevel(1);
        Assert.True(!Active("Left") && !Active("Right") && !Active("SteeringWheel"));
    }

    [Fact]
    public void ForkStopsAtItsLimits()
    {
        StartLevel(1);
        Do("click LifterButtons LifterUpPointerDown", "wait 5");
        // Each limit may be overshot by at most 1.5/64, above 4.92 going up and below 0.04 going
        // down.
        Assert.InRange(Find("Fork").transform.localPosition.y, 4.92f, 4.92f + 1.5f / 64);
        Do("click LifterButtons LifterDownPointerDown", "wait 5");
        Assert.InRange(Find("Fork").transform.localPosition.y, 0.04f - 1.5f / 64, 0.04f);
    }

    [Fact]
    public void LoadDroppedInTheZoneIsLeftThereAndParks()
    {
        StartLevel(1);
        Do("enter Fork CargoCar", "enter Parking LoadCar");
        Assert.Equal("Fork", Find("LoadCar").transform.parent.name);
        // The load is still parented to the fork, and the fork entering the zone turns its box
        // collider on.
        Do("enter Parking Fork");
        Assert.True(Find("LoadCar").GetComponent<BoxCollider>().enabled);
        Do("enter Parking LoadCar");
        // Once the load enters again it is unparented and every marker is hidden.
        Assert.Null(Find("LoadCar").transform.parent);
        Assert.False(Active("Marker1") || Active("Marker2") || Active("Marker3"));
        // Completion needs a wait of just over two seconds after the drop.
        Do("wait 2.1");
        Assert.True(GameplayScript.isGameComplete);
    }
}
