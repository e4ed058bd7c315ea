using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class CamSmoothFollow : MonoBehaviour {
	
	/// This script is designed to be placed on the Main Camera for a 3rd person follow camera.
	/// It does not follow a traditional spring-arm implementation, but one more focused on strong visuals
	/// and emphasis on the player.
	
	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	public float targetHeightRatio = 0.5f;
	public Transform target;
	public bool autoRotate = false;
	public float wantedRotationAngle = 0;
	
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	private float lastWantedRotation;
	private Vector3 tmp_vec;
	private RaycastHit[] hits;
	private RaycastHit hit;
	private Vector3 rayDirection;
	private float rayDistance;
	private Renderer tmpRenderer;
	private Vector3 p1;
	private Vector3 p2;
	private int obstacleLayer;

	public List<Renderer> obstructedObjects = new List<Renderer>();
	public List<Renderer> lastObstructedObjects = new List<Renderer>();
	
	public bool frontCarCamera = false;
	public Transform boatFront;
	public bool topCarCamera = false;
	
	private Transform shape;
	private Material mat;

	private float capsuleSize = 1.0f;

	void  Start () {
		obstacleLayer = LayerMask.NameToLayer("otoczenie");


		boatFront = target.Find("Front");
	}

	void  Update () {
		// Copy last frame's hits before clearing, so renderers that stopped blocking the view can
		// be found below.
		lastObstructedObjects = new List<Renderer>(obstructedObjects);
		obstructedObjects.Clear();

		rayDirection = target.position - transform.position;
		// Sweep stops 2 units short of the target: a camera 10 units away sweeps only 8.
		rayDistance = Vector3.Distance(target.position, transform.position) - 2;
		p1 = transform.position + transform.up * 0.5f;
		p2 = transform.position - transform.up * 0.5f;

		// NameToLayer gives a layer index; shifting turns it into a bitmask for the cast.
		hits = Physics.CapsuleCastAll(p1,p2,capsuleSize, rayDirection, rayDistance, (1 << obstacleLayer));
		for (int i = 0; i < hits.Length; i++) {
			hit = hits[i];
			tmpRenderer = hit.collider.renderer;
			// A collider without a renderer is left out, so nothing reads its materials.
			if (tmpRenderer) {
				obstructedObjects.Add(tmpRenderer);
				foreach (Material m in tmpRenderer.materials) {
					m.shader = Shader.Find("Mobile/Particles/Additive");
				}
			}
		}

		// Only renderers not hit this frame get Diffuse back; those still hit stay see-through.
		foreach (Renderer r in lastObstructedObjects.Where(r => !obstructedObjects.Contains(r)).ToList()) {
			foreach (Material m in r.materials) {
				m.shader  = Shader.Find("Diffuse");
			}
		}
	}

	/// <summary>
	/// Box matching the capsule sweep: radius 1, segment 1 and distance 8 give a scale of 2 x 3 x
	/// 10.
	/// </summary>
	void RenderVolume(Vector3 p1, Vector3 p2, float radius, Vector3 dir, float distance) {
		if (!shape) {
			shape = GameObject.CreatePrimitive(PrimitiveType.Cube).transform;
			// Without its collider, the box cannot be hit by the casts it shows.
			Destroy(shape.collider);
			shape.renderer.material = mat;
		}
		
		Vector3 s;
		float diameter = 2.0f * radius;
		
		s.x = diameter;
		s.y = Vector3.Distance(p2,p1) + diameter;
		s.z = distance + diameter;
		
		shape.localScale = s;
		shape.position = (p1+p2 + dir.normalized * distance)/2.0f;
		shape.rotation = Quaternion.LookRotation(dir, p2-p1);
		
		shape.renderer.enabled = true;
		
	}




	/// <summary>
	/// Runs in LateUpdate so the camera uses the target's position after it has moved this frame.
	/// </summary>
	void LateUpdate() {
		// Early out if we don't have a target
		if (!target)
			return;

		if (frontCarCamera) {
			transform.position = boatFront.position;
			transform.rotation = boatFront.rotation;
			return;
		}

		// Calculate the current rotation angles
		var wantedHeight = target.position.y + height;
			
		if (autoRotate)
			wantedRotationAngle = target.eulerAngles.y;
		else
			wantedRotationAngle = SingletonBehaviour<TouchSteering>.instance.cameraRotation;
		
		var currentRotation = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotation = Mathf.LerpAngle(currentRotation, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		var currentRotationAngle = Quaternion.Euler (0, currentRotation, 0);
		
		if (topCarCamera) {
			// Overhead view sits 30 units up, pitched 90 to look straight down, and keeps the
			// damped yaw.
			transform.position = target.position + Vector3.up * 30; 
			transform.rotation = Quaternion.Euler(90, currentRotation, 0);
			return;
		}

		// Set the position of the camera at "distance" away from target
		transform.position = target.position;
		transform.position -= currentRotationAngle * Vector3.forward * distance;
		
		// Only y takes the damped height; x and z come from the orbit.
		tmp_vec.x = transform.position.x;
		tmp_vec.y = currentHeight;
		tmp_vec.z = transform.position.z;
		transform.position = tmp_vec;
		
		// Always look at the target
		if (!topCarCamera)
			transform.LookAt (target);

	}
}
