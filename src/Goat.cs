/*
 * Lets a player aim a water nozzle with an on-screen joystick and spray it to put out a fire. Each
 * frame, Update turns the object and tilts the nozzle from the joystick, then asks CheckRaycasting
 * whether a ray from near the nozzle reaches the object named "explosion". While that ray hits and
 * the water is on, the fire animators' sizeGrow values shrink. Once one drops below -1, the
 * fire-stop object is hidden and, a single time, the HUD camera is shown and the objective count
 * is advanced. Touches or mouse clicks on the object named "FireButton" turn the water on and off.
 */
using UnityEngine;


public class Goat : MonoBehaviour {

	public	GameObject	moveJoystickObject;	
	private	JoyStick	moveJoystick;
	public	static bool watercontrolend;
	private RaycastHit hit;
	public	Transform nozle;
	Ray	myRay;

	/// <summary>
	/// Holds the id of the touch that began on the fire button, or -1 when no touch holds it.
	/// </summary>
	float fingerId = -1;	   
	
	public GameObject	waterParticles;
	public ParticleAnimator[]  fireAnimator= new ParticleAnimator[2];
	public AudioSource waterAudio;
	public GameObject waterTruck;
   public	GameObject hudcamera;
	public	GameObject map;
	public	Camera outside;
    public GameObject Truck;
    public TargetObjectives objectives;
    public GameObject planeblast;

	// Use this for initialization
	void Start () {
		
		
		 moveJoystick = moveJoystickObject.GetComponent<JoyStick>();	
		watercontrolend = false;
        Truck = hudcamera.GetComponent<HudCameraScript>().Truck;

       
         objectives = GameObject.FindGameObjectWithTag("Objectives").GetComponent<TargetObjectives>();

         if (GameObject.FindGameObjectWithTag("fireStop"))
         {
             planeblast = GameObject.FindGameObjectWithTag("fireStop");
         }
         Debug.Log("planeblast " + planeblast.name);
	}
	
	// Update is called once per frame
	void Update () {
		// Turns by half the stick's x value in degrees every frame, so holding the stick keeps the
		// object turning.
		transform.Rotate(0f, moveJoystick.GetPosition().x*.5f, 0);
		// Sets the pitch outright rather than adding to it. For example, a stick y of 0.5 gives a
		// 20 degree tilt.
		nozle.localRotation = Quaternion.Euler(moveJoystick.GetPosition().y*40, 0f, 0);

        if (CheckRaycasting() == true)
        {
            if (waterParticles.activeSelf == true)
            {
                for (int i = 0; i < fireAnimator.Length; i++)
                {
                    if (fireAnimator[i].sizeGrow >= (-1f))
                    {

                        // Each frame that hits while spraying takes 0.005 off, so starting from 0
                        // it takes about 200 frames to pass -1.
                        fireAnimator[i].sizeGrow -= 0.005f;
                    }
                    else
                    {
                        Debug.Log("Game is Over Successfully ");

                        planeblast.SetActive(false);

                        // The else branch runs again on every later hitting frame, so this flag
                        // makes the HUD and count update happen once. Because the flag is static,
                        // it is shared by every instance.
                        if (!watercontrolend)
                        {
                            Debug.Log("in water end");
                            watercontrolend = true;
                            hudcamera.SetActive(true);
                            objectives.updateCount();
                        }
                    }
                }
            }
        }
        //ios part
		
		if(Application.platform==RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.Android)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				// The finger that began on the button stops the water wherever it lifts.
				if (Input.GetTouch(i).fingerId == fingerId && Input.GetTouch(i).phase == TouchPhase.Ended) {
					waterParticles.SetActive(false);
					waterAudio.Stop();
					fingerId = -1;
				}
		 		// Every touch is tested against the button, not only the tracked one.
		 		myRay = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
	  	    	if(Physics.Raycast(myRay,out hit))
				{
					Debug.Log("Ray casted");
		        	if(hit.collider.transform.name=="FireButton"){
						Debug.Log("Fire Button Hit by ray");
		           
			    		if (Input.GetTouch(i).phase == TouchPhase.Began) {
				            fingerId = Input.GetTouch(i).fingerId;
							Debug.Log("touch begin, finger id"+fingerId);
							waterParticles.SetActive(true);
					       	waterAudio.Play();
				       }
					   	// A touch that ends over the button also stops the water, even if it began
					   	// elsewhere.
					   	if (Input.GetTouch(i).phase == TouchPhase.Ended) {
							waterParticles.SetActive(false);
							waterAudio.Stop();
							Debug.Log("touch ended");
				     	    fingerId = -1;	
						}
					}

				}
				
			}
			
		}
        else//pc part
		{
			// A press that began on the button stops the water wherever it is released.
			if(Input.GetMouseButtonUp(0))
			{
				waterParticles.SetActive(false);
				waterAudio.Stop();
			}
			myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		  	if(Physics.Raycast(myRay,out hit))
			{
	        	if(hit.collider.transform.name == "FireButton"){

			    	if(Input.GetMouseButtonDown(0) && hit.transform.name=="FireButton")	
					{
						waterParticles.SetActive(true);	
				        waterAudio.Play();
					}

				}
			}
		}
				


}
    public bool CheckRaycasting()
    {

        Vector3 fwd, position;

       
        // Shifts the origin 2.5 units along world x and 1 unit up, using world axes rather than
        // the nozzle's own axes.
        position = new Vector3(nozle.transform.position.x -2.5f, nozle.transform.position.y + 1, nozle.transform.position.z);

        fwd = nozle.transform.TransformDirection(Vector3.forward);

        Debug.DrawRay(position, fwd * 15.5f, Color.green);

        // Only objects within 15.5 units count, and the result lands in the shared hit field that
        // Update's button ray later overwrites.
        if (Physics.Raycast(position, fwd, out hit, 15.5f))
        {
            Debug.Log("ray hit object:"+hit.transform.name);
            if (hit.transform.name == "explosion")
            {   
                return true;
             
            }
            
            

        }
        return false;


    }

}
