using UnityEngine;

public class PauseMenuScript : MonoBehaviour {

	/// <summary>
	/// While set, the level timer in GameplayScript stands still.
	/// </summary>
	public static bool isGamePaused = false;
}
