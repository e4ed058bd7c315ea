// Plain stand-in for the Unity engine's base Object (equality with null once destroyed, Instantiate, Destroy, Find), written for this project.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed, dying;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object o)
		{
			return (o == null || o is Object) && this == (Object)o;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static Object Instantiate(Object original)
		{
			// A component passed here throws InvalidCastException; Unity's Instantiate also
			// accepts a component and clones its GameObject.
			return Clone((GameObject)original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone((GameObject)original, true, position, rotation);
		}

		static GameObject Clone(GameObject go, bool place, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			Engine.deferred++;
			GameObject copy = CopyTree(go, null, map);
			copy.name = go.name + "(Clone)";
			if (place) {
				copy.transform.localPosition = position;
				copy.transform.localRotation = rotation;
			}
			foreach (var pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			Engine.deferred--;
			Engine.RefreshTree(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name);
			dst.active = src.active;
			dst.tag = src.tag;
			dst.layer = src.layer;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.SetParent(parent, false);
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.comps) {
				if (!(c is Transform)) {
					map[c] = dst.AddComponent(c.GetType());
				}
			}
			foreach (Transform child in src.transform) {
				CopyTree(child.gameObject, dst.transform, map);
			}
			return dst;
		}

		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			// Copies every public field of user types, ignoring [NonSerialized] and
			// [SerializeField] unlike Unity, and shares lists and plain class instances with the
			// original.
			for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (engine || f.IsPublic) {
						f.SetValue(dst, Remap(f.GetValue(src), map));
					}
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object copy;
			if (v is Object o) {
				return map.TryGetValue(o, out copy) ? copy : v;
			}
			if (v is Array a) {
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) {
					n.SetValue(Remap(a.GetValue(i), map), i);
				}
				return n;
			}
			return v;
		}

		public static void Destroy(Object obj)
		{
			if (obj != null) {
				Engine.toDestroy.Add(obj);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.Kill(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			((GameObject)obj).transform.root.gameObject.kept = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			// Searches components only, so typeof(GameObject) finds nothing here, unlike Unity.
			return Engine.comps.Where(c => type.IsInstanceOfType(c) && c.gameObject.inScene && c.gameObject.activeInHierarchy).ToArray();
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}
	}
}
