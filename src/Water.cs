using UnityEngine;

public class Water : MonoBehaviour {
	
	public GameObject fireParticles;
	private ParticleAnimator particleSystem;
	// Use this for initialization
	void Start () {

		particleSystem = fireParticles.GetComponent<ParticleAnimator> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Lowered every frame with no lower bound, so particles shrink faster and faster. The
		// speed depends on frame rate.
		particleSystem.sizeGrow -= 0.01f;
	}
}
