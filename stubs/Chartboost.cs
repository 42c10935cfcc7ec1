// Stand-in for the Chartboost ad service (ChartboostSDK): it shows nothing and prints what it would
// show.
namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;
        CBLocation(string name) => this.name = name;
        public static readonly CBLocation MainMenu = new CBLocation("Main Menu");
        public override string ToString() => name;
    }

    public static class Chartboost
    {
        public static void cacheInterstitial(CBLocation location) => UnityEngine.Debug.Log("Chartboost interstitial cached: " + location);
        public static void showInterstitial(CBLocation location) => UnityEngine.Debug.Log("Chartboost interstitial shown: " + location);
    }
}
