using System;
using UnityEngine;

/// <summary>
/// A menu or dialog button: raises TouchDown_Click_Event with its GameObject when a press begins
/// on its collider.
/// </summary>
public class DialogButton : MonoBehaviour {

	public event Action<GameObject> TouchDown_Click_Event;
	private RaycastHit hit;

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0) && Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit)
			&& hit.collider.gameObject == gameObject && TouchDown_Click_Event != null) {
			TouchDown_Click_Event (gameObject);
		}
	}
}
