using UnityEngine;

public class Way_Points : MonoBehaviour {
	//internal data
	private bool follow = true;
	public Transform objectToMoveTowards;
	private  Transform currentNodeTrasform;
	//inspector setup
	public PathWay path;
	public  float speed;
	public float turnSpeed;
	public int currentNodeIndex = 0;
	public bool isCustomStart;

	// Use this for initialization
	void Start () {
		follow = false;
		Debug.Log ("TrainWayPointFollow starts");
		if (isCustomStart) {
			setCustomStartNode (objectToMoveTowards.gameObject);
		} else {
			currentNodeTrasform = path.nodes [currentNodeIndex];
		}
	}
	// Update is called once per frame
	void Update () {
		if (this.gameObject.name.Equals ("LION") || this.gameObject.name.Equals ("BEAR")|| this.gameObject.name.Equals ("HIPPOPOTAMUS")){
						this.gameObject.animation.Play ("run");
				}
		if (this.gameObject.name.Equals ("Deer new2")) {
				this.gameObject.animation.Play ("RunLoop");
		}
		if (this.gameObject.name.Equals ("Wolf")) {
			this.gameObject.animation.Play ("Run");
		}


		if (follow) {
			//turn toward node
			float step = Mathf.Clamp01(turnSpeed * Time.deltaTime);
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(objectToMoveTowards.position - transform.position), step);
					
			//Move forward
			float speedStep = Mathf.Clamp01(speed * Time.deltaTime);
			transform.position += transform.forward * speedStep;
						
			Debug.DrawLine (transform.position, objectToMoveTowards.position, Color.cyan);

			//move to next node
			checkAndChangeNextNode ();
		}
	}
	private void checkAndChangeNextNode(){
		// A node counts as reached within 2 units. Once the last node is reached, a circular path
		// wraps to 0 and an open path stops following there.
		if ((transform.position - path.nodes [currentNodeIndex].transform.position).magnitude < 2) {
						currentNodeIndex++;
			if (path.nodes.Length == currentNodeIndex) {
				follow = path.isCircular;
				currentNodeIndex = follow ? 0 : currentNodeIndex - 1;
			}
						objectToMoveTowards = path.nodes [currentNodeIndex];
			currentNodeTrasform = path.nodes[currentNodeIndex];
				}
	}
	
	public void setNewPath(PathWay path_){
		Debug.Log ("setting New Path for"+this.gameObject.name);
		path = path_;
		currentNodeIndex = 0;
		objectToMoveTowards = path.nodes [currentNodeIndex];
		currentNodeTrasform = path.nodes [currentNodeIndex];
		// A new path starts stopped. setCustomStartNode turns following back on.
		follow = false;
	}
	
	public void setCustomStartNode(GameObject customStartNode){
		Debug.Log ("setting new path with custom node");
		// Matched by name. With no match the index and target stay as they were, yet following
		// still starts.
		for (int i = 0; i < path.nodes.Length; i++) {
			if(customStartNode.name==path.nodes[i].name){
				Debug.Log("---->customNodeIndex:"+i);
				currentNodeIndex=i;
				objectToMoveTowards = path.nodes [i];
				currentNodeTrasform = objectToMoveTowards;
				break;
			}
		}
		//set it to true till the train ends
		follow = true;
	}
}
