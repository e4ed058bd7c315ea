// Plain stand-in for the Unity engine's primitive objects, written for this project (no renderer, no real physics engine).
namespace UnityEngine {
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public partial class GameObject {
		// Every primitive gets a renderer (Diffuse material) and a box collider.
		public static GameObject CreatePrimitive(PrimitiveType type) {
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<Renderer>();
			go.AddComponent<BoxCollider>();
			return go;
		}
	}
}
