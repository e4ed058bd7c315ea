using UnityEngine;

/// <summary>
/// Class for MonoBehaviour singletons. If you have a class that inherits from 
/// Monobehaviour and you need your class to be singleton this is the right class!
/// </summary>
/// <typeparam name="T">Your MonoBehaviour class type</typeparam>
public class SingletonBehaviour<T>: MonoBehaviour where T: MonoBehaviour {
	/// <summary>
	/// All singletons need a static instance contained inside to work
	/// </summary>
	protected static T _instance;
	/// <summary>
	/// Use this static property instead of searching everytime your instance is needed!
	/// </summary>
	/// <value>The instance.</value>
	public static T instance
	{
		get 
		{
			if (_instance == null) 
			{
				_instance = (T) FindObjectOfType(typeof(T));
			}
			return _instance;
		}
	}
}
