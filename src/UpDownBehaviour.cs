/*
 * Bobs the object vertically around its starting height along a sine wave, with each object
 * starting at a random phase.
 */
using UnityEngine;

public class UpDownBehaviour : MonoBehaviour {
	
	public float speed = 100f; //how fast it shakes
	public float height = 1.0f; //amount it shakes
	
	private float angle;
	private float posY;
	
	void Start ()
	{
		posY = transform.position.y;
		
		angle = Random.Range(0, 360);
	}
	
	void LateUpdate (){
		angle += speed * Time.deltaTime;
		
		// Wrapping keeps angle small, since sine repeats every 360 degrees.
		if (angle > 360)
			angle -= 360f;
		
		float newposY = posY + (height * Mathf.Sin (angle * Mathf.Deg2Rad));	
		
		transform.position = new Vector3 (transform.position.x, newposY, transform.position.z);
	}
}
