/*
 * Runs the objective chain for the level stored in PlayerPrefs. At start it picks this object's
 * child for that level, hides all of that child's objectives, shows the first one and sets the
 * prompt text. Each call to updateCount records one completed target, enables the next objective
 * by index and lets displayObjective switch vehicles, controls, traffic and prompt to match the
 * first active objective. Update watches the count and, once it reaches the level's target, saves
 * preferences through the HUD camera script and loads the Game Over scene.
 */
using UnityEngine;

public class TargetObjectives : MonoBehaviour {

	//variable declaration 
	private int count;//used to count number of targets  completed on level
	private int currentLevel;//used to tell the current level
	/// <summary>
	/// Indexed by level minus one; with these defaults, level 3 ends after three completed targets.
	/// </summary>
	public int[] levelTargetCount = {1,2,3,4,5,6,7,8,9,10,11,12,13,14,15}; 
	public bool isTargetAchieved;
	public GameObject objective;
	public GameObject hudcameraplusmap;
	public GameObject Truck;
	public HudCameraScript hCameraScript;
	public GameObject waterTruck;
	public GameObject fireControls;
	public GameObject ladderControls;
	public GameObject laddertruck;
	private GameObject[] children;
	private GameObject firstObjective; 
	private int childrenCount;
	public GameObject FireBlast;
	public GameObject LadderBuilding;
	public GameObject Traffic;

	//Initializing Variables
	void Awake(){
		count = 0;
		isTargetAchieved = false;
	}

	// Use this for initialization
	void Start () {
	
		Traffic = GameObject.Find ("Traffic");
		objective.SetActive (false);
		hCameraScript = GameObject.Find ("Hud Camera").GetComponent<HudCameraScript> ();
		Truck = hCameraScript.Truck;
		// GameObject.Find only finds active objects, so this lookup has to happen before the
		// building is hidden below; if nothing is found, the inspector value is used.
		if (GameObject.Find ("Ladder")) {
			LadderBuilding = GameObject.Find ("Ladder");
		}
		LadderBuilding.SetActive (false);
		// Levels are 1-based; a missing key returns 0, which skips the setup below.
		currentLevel = PlayerPrefs.GetInt ("Level"); //find out current level
		Debug.Log ("Current Level " + currentLevel);
		//Set the logic of objective
		if (currentLevel > 0 && currentLevel <= transform.childCount) {
			// Level 2 uses this object's second child as its objective group.
			var currentObjective = transform.GetChild(currentLevel-1).gameObject;
			currentObjective.SetActive(true);
			childrenCount = currentObjective.transform.childCount;
			children = new GameObject[childrenCount];
			for (var i = 0; i < childrenCount; i++)
			{
				children[i] = currentObjective.transform.GetChild(i).gameObject;
				// Every objective starts hidden so that updateCount can reveal them one at a time.
				children[i].SetActive(false);
				
			}
			// A level object with no children throws here.
			firstObjective = children[0];
			firstObjective.SetActive(true);
			if(firstObjective.name=="GasStation") {
				objective.SetActive(true);
				objective.transform.GetChild(0).GetComponent<TextMesh>().text="Refuel Vehicle";
			}
			else if(firstObjective.name=="StartingPosition") {
				// Turning the prompt off and then on makes Unity run its disable and enable
				// callbacks even if it was already shown.
				objective.SetActive(false);
				objective.SetActive(true);
				objective.transform.GetChild(0).GetComponent<TextMesh>().text="Follow The Arrow \n And Go to Destination";
			}
			else if(firstObjective.name=="RepairShop"){
				objective.SetActive(false);
				objective.SetActive(true);
				objective.transform.GetChild(0).GetComponent<TextMesh>().text="Repair Vehicle";
				Debug.Log(objective.transform.GetChild(0).GetComponent<TextMesh>().text);
			}
			else if(firstObjective.name=="Fire Stop"){
				objective.SetActive(false);
				objective.SetActive(true);
				objective.transform.GetChild(0).GetComponent<TextMesh>().text="Go and Extinguish Fire";
			}

		}
		
	}
	
	// Update is called once per frame
	void Update () {
		//If all Targets are achived of current level
		if (!isTargetAchieved) {
			// At level 2 the target is 2, so the second updateCount call triggers this; the flag
			// makes the save and scene load happen only once.
			if(levelTargetCount[currentLevel-1]<=count){
				isTargetAchieved=true;
				Debug.Log("Target Achieved");
				hCameraScript.setPrefrences(); //set playerprefs
				Debug.Log ("target achieve or not "+isTargetAchieved);
				Application.LoadLevel ("Game Over");//Loading game over Scene
			}
		}
	}
	
	//This function is called from Load Target Script when any function is completed
	public void updateCount(){
		count++;
		Debug.Log ("count " + count);
		Debug.Log ("Childer COunt after "+childrenCount);
		//Enable the next objective to achieve a target
		if (count < children.Length) {
						children [count].SetActive (true);
				}

		displayObjective ();
	}
	//Get Next Objective Target
	public Transform getNextObjective() {
		// Scans in index order, so the lowest-index active objective wins even if a later one was
		// just enabled.
		for (var i = 0; i < childrenCount; i++)
		{
			if(children[i].activeSelf)
				return children[i].transform;
		}
		return null;
	}
	//Display each Objective
	public void displayObjective() {
		var childrenTransform = getNextObjective();
		Debug.Log (childrenTransform);
		// Null means no objective is active, and nothing is changed.
		if(childrenTransform!=null) {
			if(childrenTransform.name=="LadderStop") {
				Traffic.SetActive(true);
				objective.SetActive(false);
				objective.SetActive(true);
				objective.transform.GetChild(0).GetComponent<TextMesh>().text="GO and Place The Ladder";
				hudcameraplusmap.SetActive(true);
				fireControls.SetActive(false);
				Truck.SetActive(true);
				waterTruck.SetActive(false);
				LadderBuilding.SetActive(true);
			}
			else if(childrenTransform.name=="LadderPlace") {
				Traffic.SetActive(false);
				objective.SetActive(false);
				objective.SetActive(true);
				objective.transform.GetChild(0).GetComponent<TextMesh>().text="Place the Ladder TO the Building";
				Truck.SetActive(false);
				hudcameraplusmap.SetActive(false);
				ladderControls.SetActive(true);
				laddertruck.SetActive(true);
				// Made kinematic, so the physics engine no longer moves the ladder truck.
				laddertruck.GetComponent<Rigidbody>().isKinematic=true;

			}
			else if(childrenTransform.name=="Fire Stop") {
				Debug.Log("Fire stop");

				objective.SetActive(false);
				objective.SetActive(true);
				objective.transform.GetChild(0).GetComponent<TextMesh>().text="Go and Extinguish Fire";
				FireBlast.SetActive(true);
			}
			else if(childrenTransform.tag=="fireStop") {
				Traffic.SetActive(false);
				objective.SetActive(false);
				objective.SetActive(true);
				objective.transform.GetChild(0).GetComponent<TextMesh>().text="Extinguish Fire Now";
				hudcameraplusmap.SetActive(false);
				fireControls.SetActive(true);
				Truck.SetActive(false);
				waterTruck.SetActive(true);

			}
			else if(childrenTransform.name=="StartingPosition") {
				objective.SetActive(false);
				objective.SetActive(true);
				objective.transform.GetChild(0).GetComponent<TextMesh>().text="Follow The Arrow And Go to Destination";
			}
			else if(childrenTransform.name=="RepairShop"){
				Traffic.SetActive(true);
				objective.SetActive(false);
				objective.SetActive(true);
				objective.transform.GetChild(0).GetComponent<TextMesh>().text="Go And Repair The Vehicle";
				hudcameraplusmap.SetActive(true);
				fireControls.SetActive(false);
				Truck.SetActive(true);
				waterTruck.SetActive(false);
			}
			else if(childrenTransform.name=="GasStation"){
				Traffic.SetActive(true);
				Debug.Log("gas station");
				objective.SetActive(false);
				objective.SetActive(true);
				objective.transform.GetChild(0).GetComponent<TextMesh>().text="Refuel The Vehicle";
			}
			else {
				hudcameraplusmap.SetActive(true);
			}
		}
	}
}
