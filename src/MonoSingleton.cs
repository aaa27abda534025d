/*
 * Gives each MonoBehaviour subclass T one shared instance. Instance returns the component Awake
 * registered; failing that, it searches the scene, and failing that, it builds a temporary
 * GameObject. Once the application starts quitting, it hands out null.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T> {
	
	#region Variables
	static bool quitting = false;
	private static T m_Instance;
	#endregion Variables
	
	public static bool Quitting {
		get {
			return MonoSingleton<T>.quitting;
		}
	}
	
	// Access singleton instance through this propriety.
	public static T Instance
	{
		get
		{
			if(MonoSingleton<T>.quitting)
			{
				return null;
			}
			
			if(m_Instance == null)
			{
				m_Instance = FindObjectOfType(typeof(T)) as T;
				
				if (m_Instance == null) 
				{
					Debug.LogWarning("No instance of " + typeof(T).ToString() + ", a temporary one is created.");
					m_Instance = new GameObject("Temp Instance of " + typeof(T).ToString(), typeof(T)).GetComponent<T>();
					
					if (m_Instance == null)
					{
						Debug.LogError("Problem during the creation of " + typeof(T).ToString());
					}
				}
				// OnCreate runs only on this lazy path, not for an instance that Awake registered
				// first.
				m_Instance.OnCreate();
			}
			return m_Instance;
		}
	}
	
	void Awake()
	{
		if(m_Instance == null)
		{
			m_Instance = this as T;
		}
	}
	
	public virtual void OnCreate() {}
	
#region Implementation
	void OnApplicationQuit () {
		// The shown code never clears this flag, so every later Instance call returns null instead
		// of creating objects during teardown.
		MonoSingleton<T>.quitting = true;
		m_Instance = null;
	}
	
#endregion Implementation
}
