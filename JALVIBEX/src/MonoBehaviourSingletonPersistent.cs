using UnityEngine;

/// <summary>
/// One instance for the whole run: it survives scene loads, and a later copy removes itself.
/// Instance is null while none exists, except for StaticMonoBehaviourEvents, which static code
/// reaches unchecked and so is made on first request.
/// </summary>
public class MonoBehaviourSingletonPersistent<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T m_Instance = null;
	private static readonly bool m_MadeOnRequest = typeof(T) == typeof(StaticMonoBehaviourEvents);

	public static T Instance
	{
		get
		{
			if( m_Instance == null )
			{
				m_Instance = FindObjectOfType<T>();
				if( m_Instance == null && m_MadeOnRequest )
				{
					m_Instance = new GameObject( typeof(T).Name ).AddComponent<T>();
				}
			}
			return m_Instance;
		}
	}

	protected virtual void Awake()
	{
		if( m_Instance == null || m_Instance == this )
		{
			m_Instance = this as T;
			DontDestroyOnLoad( gameObject );
		}
		else
		{
			Destroy( gameObject );
		}
	}
}
