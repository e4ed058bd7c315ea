// Plain stand-in for the Unity engine's GameObject (components, activity, tags, messages), written for this project.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool active = true, prefab, kept;
		Transform tr;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			tr = new Transform();
			Attach(tr);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		internal bool inScene { get { return !tr.root.gameObject.prefab; } }

		public void SetActive(bool value)
		{
			if (active != value) {
				active = value;
				Engine.RefreshTree(this);
			}
		}

		void Attach(Component c)
		{
			c.go = this;
			comps.Add(c);
			Engine.comps.Add(c);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.Refresh(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return comps.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>()
		{
			return comps.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			if (!activeInHierarchy) {
				return new T[0];
			}
			return GetComponents<T>().Concat(tr.Cast<Transform>().SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		/// <summary>
		/// Does nothing when no component has the method, whereas Unity's SendMessage with default
		/// options logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in comps.ToArray()) {
				if (c is MonoBehaviour && !c.destroyed) {
					Engine.Call(c, methodName, value);
				}
			}
		}

		/// <summary>
		/// Matches the exact name only; Unity's Find also accepts a slash-separated path.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => g.name == name && g.inScene && g.activeInHierarchy);
		}

		/// <summary>
		/// An undefined tag gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(g => g.tag == tag && g.inScene && g.activeInHierarchy).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}
	}
}
