/*
 * Handles the level-failed screen. Both buttons play the buttonclick sound and reset
 * Time.timeScale to 1. Restart then reloads the current scene, and home goes to MainMenu.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameFailScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    

    public void RestartButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Time.timeScale = 1.0f;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void HomeButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Time.timeScale = 1.0f;
        // Shows a Unity Ads advertisement if one is ready, otherwise asks the
        // GoogleMobileAdsDemoScript in the scene for an interstitial, before loading the menu.
        if(Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
            FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        Application.LoadLevel("MainMenu");
        
    }
  
}
