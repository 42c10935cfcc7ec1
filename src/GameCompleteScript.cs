/*
 * Handles the level-complete screen buttons. Next, home and restart play the sound on the object
 * named buttonclick. Every scene-loading handler resets Time.timeScale to 1 so the new scene does
 * not start paused. NextButtonClicked also advances the CurrentLevel value saved in PlayerPrefs,
 * and two handlers open store pages.
 */
using UnityEngine;

public class GameCompleteScript : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
		
	}
	
	public void NextButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Time.timeScale = 1.0f;
        
        // A missing key counts as level 1, so the first win stores 2. The new value is saved
        // before loading, so 10 becomes 11, is stored, and leads to BusSelection.
        int currentLevel= PlayerPrefs.GetInt("CurrentLevel",1);
		currentLevel ++;
		print("currentLevel = " + currentLevel);
        PlayerPrefs.SetInt("CurrentLevel",currentLevel);
		if(currentLevel <= 10)
		{
       	 	// Scene names are built from the number, e.g. 3 gives "Level 3".
       	 	Application.LoadLevel("Level "+ currentLevel);       
		}
		else
		{
 			Application.LoadLevel("BusSelection");      
		}
    }

    public void HomeButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Time.timeScale = 1.0f;
        Application.LoadLevel("MainMenu");
    }

    public void restartButtonClicked() 
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Time.timeScale = 1.0f;
        // Reloads whichever scene is currently loaded, by its index.
        Application.LoadLevel(Application.loadedLevel);
    }
    public void rateusbutton()
    {
        Application.OpenURL("https://itunes.apple.com/us/app/parking-obstacle-course-3d/id0000000000?ls=1&mt=8");
    }
    public void moreapps()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void missionbuttonclicked()
    {
        
        Time.timeScale = 1.0f;
        Application.LoadLevel("LevelSelection");
    }

    public void garageButtonClicked()
    {
        
        Time.timeScale = 1.0f;

        Application.LoadLevel("BusSelection");
    }
}
