/*
 * Drives a boat from TouchSteering input. Each frame, speed in km/h rises with gas, falls with
 * brake or decays, is clamped, then the transform turns and moves. Checkpoint triggers go to
 * ParkingArea, and a crash during play pauses the engine sound and asks GUIController to offer a
 * continue.
 */
using UnityEngine;

public class BoatControl : MonoBehaviour {
	public float maxSpeed = 40f;
	public float maxReverseSpeed = 10f;
	public float acceleration = 15f;
	public float brakeForce = 20f;
	public float drag = 0.5f;
	public float turnSpeed = 45f;
	public float fullTurnSpeed = 10f;

	public float currentSpeed;

	AudioSource engineSound;
	ParkingArea parkingArea;

	void Awake () {
		engineSound = GetComponent<AudioSource>();
	}

	void Start () {
		parkingArea = FindObjectOfType(typeof(ParkingArea)) as ParkingArea;
		engineSound.Play();
	}

	void Update () {
		TouchSteering steering = SingletonBehaviour<TouchSteering>.instance;

		if(steering.gasValue > 0){
			currentSpeed += acceleration * steering.gasValue * Time.deltaTime;
		}else if(steering.breakValue > 0){
			currentSpeed -= brakeForce * steering.breakValue * Time.deltaTime;
		}else{
			// With no pedal, speed eases toward zero by drag × deltaTime of the gap each frame,
			// about 1.7% at 30 fps.
			currentSpeed = Mathf.Lerp(currentSpeed, 0f, drag * Time.deltaTime);
		}
		currentSpeed = Mathf.Clamp(currentSpeed, -maxReverseSpeed, maxSpeed);

		// Turning grows with speed up to fullTurnSpeed and reverses astern: steer 1 at 5 km/h
		// turns 22.5° per second.
		float turn = steering.steerValue * turnSpeed * Mathf.Clamp(currentSpeed / fullTurnSpeed, -1f, 1f);
		transform.rotation = transform.rotation * Quaternion.Euler(0f, turn * Time.deltaTime, 0f);
		// Dividing by 3.6 turns km/h into units per second.
		transform.position += transform.forward * (currentSpeed / 3.6f) * Time.deltaTime;
	}

	public bool MostlyStopped(){
		return Mathf.Abs(currentSpeed) <= 5f;
	}

	public void Stop(){
		currentSpeed = 0;
	}

	public void ResumeEngineSound(){
		engineSound.Play();
	}

	void OnTriggerEnter(Collider other){
		if(other.tag == "checkpoint" && parkingArea.TryToCheckPoint(other.transform)){
			other.gameObject.SetActive(false);
		}
	}

	void OnCollisionEnter(Collision collision){
		GameManager gameManager = SingletonBehaviour<GameManager>.instance;
		// A hit counts only while a level is running, not over, and not paused.
		if(gameManager.inGame && !gameManager.gameEnded && Time.timeScale > 0){
			engineSound.Pause();
			SingletonBehaviour<GUIController>.instance.ShowContinue();
		}
	}
}
