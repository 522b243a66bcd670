using UnityEngine;

/// <summary>
/// The HUD camera: holds the truck the player drives, and saves the level progress.
/// </summary>
public class HudCameraScript : MonoBehaviour {

	public GameObject Truck;

	// Stores the next level under "Level", the key TargetObjectives reads, and saves the prefs.
	public void setPrefrences () {
		PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 1);
		PlayerPrefs.Save ();
	}
}
