/*
 * Difficulty menu: shows cash and level progress from PlayerPrefs, stores ModeSelection as 1, 2 or
 * 3 for easy, normal or hard, then loads LevelSelection.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSelectionHandlerScript : MonoBehaviour {

	public Text usercashText;

	int usercash;

	public Text levelText;

	int totallevels;
	int levelCompleted;

	void Start () {

		usercash = PlayerPrefs.GetInt ("UserCash");

		// Defaults of 30 and 1 make the progress text read "1/30" on a fresh install.
		totallevels = PlayerPrefs.GetInt ("TotalLevels", 30);
		levelCompleted = PlayerPrefs.GetInt ("CurrentLevel", 1);

		usercashText.text = "" + usercash;

		levelText.text = levelCompleted + "/"  + totallevels;

	}

	public void moreAppClicked()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	public void watchVideoButton()
	{


	}

	public void backButtonClicked()
	{


		Application.LoadLevel ("BusSelection");

	}

	public void easymodeButtonClicked()
	{

		PlayerPrefs.SetInt ("ModeSelection", 1);
		Application.LoadLevel ("LevelSelection");

	}

	public void normalmodeButtonClicked()
	{

		PlayerPrefs.SetInt ("ModeSelection", 2);
		Application.LoadLevel ("LevelSelection");

	}

	public void hardmodeButtonClicked()
	{

		PlayerPrefs.SetInt ("ModeSelection", 3);
		Application.LoadLevel ("LevelSelection");

	}




}
