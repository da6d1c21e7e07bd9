using UnityEngine;

/// <summary>
/// One instance a scene: the first to wake becomes Instance and keeps it until it is destroyed.
/// A later copy is not removed here; the subclass decides (atmosphereManager does it in Start).
/// </summary>
public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T m_Instance = null;

	public static T Instance
	{
		get
		{
			if( m_Instance == null )
			{
				// Asked before the instance has woken: the scene's copy is found by type.
				m_Instance = FindObjectOfType<T>();
			}
			return m_Instance;
		}
	}

	protected virtual void Awake()
	{
		if( m_Instance == null )
		{
			m_Instance = this as T;
		}
	}
}
