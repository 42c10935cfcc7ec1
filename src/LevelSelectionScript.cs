/*
 * Shows the level grid with the first totalLevels buttons unlocked and loads the chosen level
 * scene by name. Button indexes are zero-based, while CurrentLevel and scene names are one-based.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour {

    public GameObject[] locks;

	// Use this for initialization
	void Start () {

		// Restores the time scale that GameplayScript freezes at the end of a level.
		Time.timeScale = 1f;

        int totalLevels = PlayerPrefs.GetInt("totalLevels", 1);

        print("Total levels in LevelSelectionScript = " + totalLevels);

        // Locks exactly ten entries first, so locks needs at least ten; the next loop then clears
        // the first totalLevels, so 3 unlocks levels 1 to 3.
        for (int i = 0; i < 10; i++) 
        {
            
            locks[i].SetActive(true);
        
        }

        for (int i = 0; i < totalLevels && i < locks.Length; i++) 
        {

            locks[i].SetActive(false);
        }

	}

	public void LevelButtonClicked(int level)
	{
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // Button 0 stores CurrentLevel 1 and loads the scene "Level 1".
        PlayerPrefs.SetInt("CurrentLevel", level + 1);

		GameObject.Find ("Loading").GetComponent <Image>().enabled = true;
		Application.LoadLevel ("Level "+PlayerPrefs.GetInt("CurrentLevel"));

		print ("Level Selected " + PlayerPrefs.GetInt ("CurrentLevel"));
	}
	
	// Update is called once per frame
	void Update () {
	}



	public void BackButtonClicked()
	{

        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        if (UnityEngine.Advertisements.Advertisement.IsReady ()) 
		{

			UnityEngine.Advertisements.Advertisement.Show ();

		}

        Application.LoadLevel("BusSelection");
	}

}
