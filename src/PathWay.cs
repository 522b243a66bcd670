/*
 * Collects the child transforms as ordered path nodes at start and draws a debug line between each
 * consecutive pair every frame.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PathWay : MonoBehaviour {
	public Transform[] nodes;
	public bool isCircular;

	// Use this for initialization
	void Start () {
		Transform[] allWayPoints = GetComponentsInChildren<Transform> ();
		// Index 0 is this object's own transform, so it is skipped.
		nodes = new Transform[allWayPoints.Length - 1];
		for (int i = 0; i < nodes.Length; i++) {
			nodes [i] = allWayPoints [i + 1];
		}
	}
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < nodes.Length-1; i++) {
			Debug.DrawLine (nodes [i].position - Vector3.down, nodes [i + 1].position - Vector3.down, Color.magenta);
		}
	}

}
