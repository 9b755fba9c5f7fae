/*
 * Gives each subclass a lazily found, cached Instance; while none is found, each access searches
 * loaded objects again.
 */
using UnityEngine;


/// <summary>
/// シングルトンを継承したMonoBehaviour
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;
	public static T Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<T>();
			}

			return instance;
		}
	}
}
