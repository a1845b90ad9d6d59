/*
 * Resolves one shared component of type T on first access of Instance: it reuses an existing T in
 * the scene or creates a new GameObject carrying T that persists across scene loads. The lookup
 * runs under a lock. Once the application quits, Instance only warns and returns null.
 */
using UnityEngine;

/*
	CSSingleton<MyClass>.Instance
*/

public class CSSingleton<T> : MonoBehaviour where T : UnityEngine.MonoBehaviour {
	
	private static T _instance;
	
	private static bool _IsQuit = false;

	private static object _lock = new object();
	
	public static T Instance {
		get {
			// OnApplicationQuit sets this, so Instance returns null from then on.
			if (_IsQuit) {
				
				Debug.LogWarning("[Singleton] Instance '" + typeof(T) +
				                 "' Already Destroyed. : returning null.");
				
				return null;
			}
			lock (_lock) {
				if (_instance == null) {
					
					_instance = (T)FindObjectOfType(typeof(T));
					
					if (_instance == null) {
						GameObject obj = new GameObject(typeof(T).ToString());
						
						_instance = (T)obj.AddComponent<T>();

						obj.name = typeof(T).ToString();
						
						DontDestroyOnLoad(obj); 
					} else {
						
						// With several T components in the scene, the first one found is kept and
						// the debug log is skipped.
						if (FindObjectsOfType(typeof(T)).Length > 1) {
							return _instance;
						}else {
							if (CSUtils.IsDebug()) {
								Debug.Log("[Singleton] Using Instance Already Created: " +
									_instance.gameObject.name);
							}
						}
					}
				}
				
				return _instance;
			}
		}
	}
	
	public void OnDestroy()
	{
		// Destroying a duplicate leaves the cached reference intact, so only the cached instance's
		// destruction forces a new lookup.
		if (_instance == this) {
			_instance = null;
		}
	}

	public void OnApplicationQuit()
	{
		_IsQuit = true;
	}
}
