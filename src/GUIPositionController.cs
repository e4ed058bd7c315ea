/*
 * Puts a HUD root one unit in front of the main camera, calls UpdateElement on every
 * HudElementController below it, then adds PositionOffset and turns to face the camera.
 */
using UnityEngine;

[AddComponentMenu("GUI/GUIPositionController")]
[ExecuteInEditMode]
public class GUIPositionController : MonoBehaviour
{

    //Offset
    public Vector3 PositionOffset = Vector3.zero;
   
		// Use this for initialization
		void Start ()
		{
       
        
			Vector3 newPos = Camera.main.transform.position;
			newPos += Camera.main.transform.forward;
			transform.position = newPos;
			HudElementController[] children = GetComponentsInChildren<HudElementController>();
			foreach (HudElementController child in children) {
				child.UpdateElement ();
			}
         
			SetControllerPosition ();
       
		}
   
		// Update is called once per frame
		void Update ()
		{
       
		}
    

    public void SetControllerPosition ()
    {
		UpdateController ();
		// Parenting to the camera after placing the root keeps that pose fixed relative to the
		// camera from then on.
		transform.parent = Camera.main.transform;
    }

    public void UpdateController ()
    {

        if (Camera.main != null) {
			Vector3 newPos = Camera.main.transform.position;
			newPos += Camera.main.transform.forward;
			// Applies the offset along the camera's own axes: (0.2, 0, 0) moves the root 0.2 units
			// to the camera's right.
			newPos += (PositionOffset.x * (Camera.main.transform.right)
			+ PositionOffset.y * (Camera.main.transform.up)
			+ PositionOffset.z * (Camera.main.transform.forward));
			transform.position = newPos;
			//Align to Camera
			transform.LookAt (transform.position - Camera.main.transform.forward, Camera.main.transform.up);
        }


    }



   
}
