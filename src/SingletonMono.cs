/*
 * Creates on first use a GameObject named after T, carrying its single component.
 */
using UnityEngine;

public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour, new()
{
	private static T instance;

	public static T Instance {
		get {
			if (instance == null)
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			return instance;
		}
	}
}
