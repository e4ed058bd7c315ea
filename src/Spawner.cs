/*
 * Keeps local scale equal to spawnerSize, also in edit mode, reapplying it whenever gizmos are
 * drawn.
 */
using UnityEngine;

[ExecuteInEditMode]public class Spawner : MonoBehaviour {
	public Vector3 spawnerSize = new Vector3(3,0.1f,6);
	// Use this for initialization
	void Start ()
	{
		transform.localScale = spawnerSize;
	}
	
	void OnDrawGizmos ()
	{
		transform.localScale = spawnerSize;
	}
}
