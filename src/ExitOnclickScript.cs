/*
 * Quits the application when a UI button calls quitOnClick.
 */
using UnityEngine;

public class ExitOnclickScript : MonoBehaviour {

	public void quitOnClick()
	{
		Application.Quit ();
	}
}
