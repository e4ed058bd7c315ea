/*
 * Exposes T through a static Instance, adding T to a new GameObject named after its type.
 */
using UnityEngine;

public class Singleton<T> : SingletonBehaviour<T> where T : MonoBehaviour
{
	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return _instance;
		}
	}
}
