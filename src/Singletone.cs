using UnityEngine;

/// <summary>
/// Generic singleton: the instance of T in the scene, or else a new object holding one that is
/// kept across scene loads.
/// </summary>
public class Singletone<T> : MonoBehaviour where T : MonoBehaviour {

	private static T _instance;

	public static T instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<T>();
				if (_instance == null) {
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<T>();
				}
			}
			return _instance;
		}
	}
}
