using System;
using UnityEngine;

public class AnimationEventsScript : MonoBehaviour
{

	//listeners
	public event Action<GameObject> progressBarFinished_Event;
	public GameObject progressBar;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}



	public void showProgressBar ()
	{
		progressBar.SetActive (true);

	}
	
	public void progressBarCompleteTrigger ()
	{
		// Listeners are notified before the bar is hidden; with no subscribers the bar just hides.
		if (progressBarFinished_Event != null) {

			progressBarFinished_Event (this.gameObject);
		}
		progressBar.SetActive (false);
	}


}
