/*
 * Scores how well the boat is parked. The player passes tagged checkpoints in the sorted order of
 * their names, and passing the last one reveals the parking area and allows parking. Each frame,
 * Update turns the boat's flat distance from the area centre and its heading difference into 0–100
 * scores. LateUpdate then shows the result on a progress bar and ends the game as a win once the
 * conditions hold.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParkingArea : MonoBehaviour {
	private BoatControl boat;
	public Transform parkingAreaCenter;

	public float minPosition = 0.5f;
	public float maxPosition = 6f;
	public float minAngle = 3f;
	public float maxAngle = 14f;

	public GameObject[] shipGhosts; 
	
	public int distanceAcc;
	public int angleAcc;
	public int totalAcc;

	public List<Transform> checkpoints = new List<Transform>();
	public int checkpointIdx = 0;

	Vector3 areaPosition{
		get { return new Vector3(parkingAreaCenter.position.x, 0, parkingAreaCenter.position.z);}
	}

	float distanceSlope, distanceIntercept, angleSlope, angleIntercept;
	Vector3 carPosition;
	float distance;
	float angle;
	bool gameEnd;
	bool canPark = false;

	void Awake () {
		// With the defaults, distance 0.5 maps to 100 and distance 6 maps to 0 (slope about -18.2,
		// intercept about 109.1).
		distanceSlope = 100f/(minPosition - maxPosition);
		distanceIntercept = -distanceSlope*maxPosition;

		// The angle penalty rises the other way: 3 degrees maps to 0 and 14 degrees maps to 100
		// (slope about 9.1, intercept about -27.3).
		angleSlope = 100f/(maxAngle - minAngle);
		angleIntercept = -angleSlope*minAngle;
	
	}
	
	void Start () {
		boat = FindObjectOfType(typeof(BoatControl)) as BoatControl;

		if(parkingAreaCenter == null){
			GameObject parkingArea = GameObject.FindGameObjectWithTag("ParkingArea");
			parkingAreaCenter = parkingArea.transform;
		}

		parkingAreaCenter.gameObject.SetActive(false);

		if(shipGhosts[SingletonBehaviour<GameManager>.instance.selectedCar]!= null)
		{
			shipGhosts[SingletonBehaviour<GameManager>.instance.selectedCar].gameObject.SetActive(true);
		}

		GameObject[] checkpointObjects = GameObject.FindGameObjectsWithTag("checkpoint");
		foreach(GameObject go in checkpointObjects){
			checkpoints.Add(go.transform);
			go.SetActive(false);
		}

		// Checkpoints must be passed in the alphabetical order of their object names, so naming
		// decides the route, and only the first starts active.
		checkpoints.Sort(delegate(Transform x, Transform y){
			return string.Compare(x.gameObject.name, y.gameObject.name);
		});

		checkpoints[0].gameObject.SetActive(true);
	}

	/// <summary>
	/// Accepts only the currently expected checkpoint; passing the last one enables parking and
	/// reveals the parking area, otherwise the next checkpoint is shown.
	/// </summary>
	public bool TryToCheckPoint(Transform checkpoint){
		if(checkpoints[checkpointIdx] == checkpoint)
		{
			checkpointIdx++;

			if(checkpointIdx == checkpoints.Count){
				canPark = true;
				parkingAreaCenter.gameObject.SetActive(true);
			}else{
				checkpoints[checkpointIdx].gameObject.SetActive(true);
			}

			return true;
		}

		return false;
	}
	
	void Update () {
		if(boat == null)
			return;
		
		if (Input.GetKeyDown(KeyCode.O)) Time.timeScale = 3.0f;
		
		if (Input.GetKeyDown(KeyCode.I)) Time.timeScale = 1.0f;
		
		carPosition = boat.transform.position;
		carPosition.y = 0;
		 
		distance = Vector3.Distance(carPosition, areaPosition);
		angle = Vector3.Angle(boat.transform.forward, parkingAreaCenter.forward);
	
		distanceAcc = Mathf.Clamp((int)(distanceSlope*distance + distanceIntercept), 0, 100);
		angleAcc = Mathf.Clamp((int)(angleSlope*angle + angleIntercept), 0, 100);

		// Heading error is subtracted from the distance score, so distanceAcc 100 with angleAcc 30
		// gives 70.
		totalAcc = Mathf.Clamp(distanceAcc - angleAcc, 0, 100);
	}


	void LateUpdate(){
		if(totalAcc > 25)
		{
			SingletonBehaviour<GUIController>.instance.UpdateProgressBar(totalAcc/100f, boat.currentSpeed, (SingletonBehaviour<TouchSteering>.instance.gasValue > 0));
			 if(totalAcc > 75)
			 {
				SingletonBehaviour<GUIController>.instance.UpdateProgressBar(1, boat.currentSpeed, (SingletonBehaviour<TouchSteering>.instance.gasValue > 0));

				// gameEnd makes GameOver fire only once.
				if(!gameEnd && canPark && boat.MostlyStopped()){
					gameEnd = true;
					SingletonBehaviour<GameManager>.instance.GameOver(true);
				}
			 }
		}else{
			SingletonBehaviour<GUIController>.instance.DisableProgressBar();
		}
	}
}
