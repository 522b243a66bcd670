using UnityEngine;

public class ladderControl : MonoBehaviour {

	public GameObject moveJoystickObject;
	public GameObject lifter;
	private Ray myRay;
	private RaycastHit hit;
	private JoyStick moveJoystick;
	/// <summary>
	/// -1 means no touch is held on the Lifter. The value is a Touch.fingerId.
	/// </summary>
	private float fingerId = -1; //fingerId of Touch to move the car
	
	// Use this for initialization
	void Start () {
		moveJoystick = moveJoystickObject.GetComponent<JoyStick>();
	}	
	
	// Update is called once per frame
	void Update () {
		// Touch input is only read on iOS and Android players, so the Lifter does nothing in the
		// editor.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			//loop over all touches and see if the Touch for this control
			for(int i=0; i < Input.touchCount; i++)
			{
				myRay = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
				if (Physics.Raycast(myRay, out hit)){
					Debug.Log ("Ray casted");
					// Only touches whose ray hits an object named "Lifter" begin or end the hold.
					// A finger that lifts off elsewhere leaves fingerId set.
					if(hit.collider.transform.name=="Lifter") {
						Debug.Log ("Lifter Button Hit by ray");
						if(Input.GetTouch(i).phase == TouchPhase.Began)
						{
							fingerId = Input.GetTouch(i).fingerId;
							Debug.Log("touch begin, finger id"+fingerId);
						}
						if(Input.GetTouch(i).phase == TouchPhase.Ended)
						{
							Debug.Log("touch ended");
							fingerId = -1;
						}
					}	
				} 

			}
		}
	}
}
