/*
 * Shows the level objective before play. Start hides the gameplay buttons, and OK sets
 * isGameStarted so the GameplayScript timer runs, then shows the buttons as set by Controls.
 */
using UnityEngine;

public class ObjectiveDialogScript : MonoBehaviour {

	public GameObject ObjectiveDialog;

	// Use this for initialization
	void Start () {

		FindObjectOfType<GameplayScript> ().HideGameButtons ();
		
	}

	public void ShowObjectiveDialog()
	{
		ObjectiveDialog.SetActive (true);
	}

	public void HideObjectiveDialog()
	{
		ObjectiveDialog.SetActive (false);
	}

	public void OkButtonClicked()
	{
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        GameplayScript.isGameStarted = true;
        HideObjectiveDialog();
        FindObjectOfType<GameplayScript>().ShowGameButtons();
	}



}
