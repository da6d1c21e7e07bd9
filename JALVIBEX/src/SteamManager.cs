using UnityEngine;
using Steamworks;

/// <summary>
/// Starts the Steam API, runs its callbacks every frame and shuts it down when the game ends.
/// </summary>
public class SteamManager : MonoBehaviourSingletonPersistent<SteamManager>
{
	private static bool m_Initialized = false;
	private bool m_StartedTheApi = false;

	public static bool Initialized
	{
		get { return Instance != null && m_Initialized; }
	}

	protected override void Awake()
	{
		base.Awake();
		if( Instance != this )
		{
			return;
		}
		m_Initialized = SteamAPI.Init();
		m_StartedTheApi = m_Initialized;
		if( !m_Initialized )
		{
			Debug.LogError( "SteamAPI.Init() failed. Steam must be running to play this game." );
		}
	}

	private void Update()
	{
		if( m_StartedTheApi )
		{
			SteamAPI.RunCallbacks();
		}
	}

	private void OnDestroy()
	{
		if( m_StartedTheApi )
		{
			m_Initialized = false;
			SteamAPI.Shutdown();
		}
	}
}
