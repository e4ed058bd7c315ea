/*
 * Stores car view settings and, at start, copies the driver-front transform's local Euler angles
 * for a private getter to return.
 */
using UnityEngine;

public class CarCameras : MonoBehaviour
{
	private Camera[] FixedCameras;
	public Transform CameraLookAtPoint;
	public Transform DriverFront;
	public float viewDistance = 10;
	public float viewHeight = 3.5f;
	public float viewDamping = 3;
	public float viewMinDistance = 3.8f;
	public float viewMinHeight = 0;
	private int m_currentFixedCam;
	/// <summary>
	/// Stays a zero vector when DriverFront is unassigned.
	/// </summary>
	private Vector3 m_DriverViewAngles = new Vector3();

	private Vector3 getDriverViewAngles ()
	{
		return this.m_DriverViewAngles;
	}

	void Start ()
	{
		if (DriverFront) {
			this.m_DriverViewAngles = DriverFront.localEulerAngles;
		}
	}
}
