/*
 * Spins the object about its local Z axis by rotationSpeed degrees per second, independent of
 * frame rate.
 */
using UnityEngine;



public class RotateMixerTube : MonoBehaviour
{
	private Transform _transform;	

	public float rotationSpeed = 90.0f;

	void Awake()
	{
		_transform = transform;
	}
	
	void Update () 
	{	
		_transform.localRotation *= Quaternion.Euler(0,0, rotationSpeed * Time.deltaTime );
	}
}
