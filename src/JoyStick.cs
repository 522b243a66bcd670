using UnityEngine;

/// <summary>
/// The on-screen stick. A press that begins on its collider starts a drag; while it is held,
/// GetPosition gives the pointer's offset from where the drag began over reach, at most 1 long
/// (x turns, y pitches), and zero otherwise.
/// </summary>
public class JoyStick : MonoBehaviour {

	public float reach = 5f;
	private bool dragging;
	private Vector3 dragStart;
	private RaycastHit hit;

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			dragging = Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit) && hit.collider.gameObject == gameObject;
			dragStart = Input.mousePosition;
		}
	}

	public Vector3 GetPosition () {
		if (!dragging || !Input.GetMouseButton (0)) {
			return Vector3.zero;
		}
		Vector3 offset = (Input.mousePosition - dragStart) / reach;
		return offset.magnitude > 1 ? offset / offset.magnitude : offset;
	}
}
