// Stand-in for the Google Mobile Ads demo script that the scenes carry: it shows nothing and prints
// what it would show.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void ShowInterstitial() => Debug.Log("Google interstitial shown");
}
