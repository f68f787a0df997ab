using UnityEngine;

public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour {
	static T instance;

	// The scene's T, made on a new object when there is none; a destroyed one is found again.
	public static T Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType<T>();
			if (instance == null)
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			return instance;
		}
	}
}
