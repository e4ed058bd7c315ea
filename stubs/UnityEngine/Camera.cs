// Plain stand-in for the Unity engine's Camera, written for this project (no renderer, no real physics engine).
using System.Linq;

namespace UnityEngine {
	// One perspective projection: vertical field of view, camera looking along its transform's +z.
	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;

		public static Camera[] allCameras => Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray();
		public static Camera main => allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera");

		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public float aspect => (float)pixelWidth / pixelHeight;

		float HalfHeight(float z) => (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * z;

		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(v.z);
			return new Vector3(0.5f + v.x / (2 * h * aspect), 0.5f + v.y / (2 * h), v.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v) {
			float h = HalfHeight(v.z);
			return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2 * h * aspect, (v.y - 0.5f) * 2 * h, v.z);
		}

		// The ray starts on the near plane and runs away from the camera.
		public Ray ScreenPointToRay(Vector3 s) {
			Vector3 near = ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, nearClipPlane));
			return new Ray(near, near - transform.position);
		}
	}
}
