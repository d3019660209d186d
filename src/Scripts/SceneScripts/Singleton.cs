using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	static T instance;

	// The one in the scene.
	public static T Instance {
		get {
			// Looked up again while null or destroyed, since Unity's == treats a destroyed object
			// as null.
			if (instance == null) {
				instance = FindObjectOfType<T> ();
			}
			return instance;
		}
	}
}
