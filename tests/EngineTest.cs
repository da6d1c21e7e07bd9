using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Gives each test a fresh engine, Steam and save folder, as a new start of the player would.
/// </summary>
public abstract class EngineTest : IDisposable
{
	protected readonly string m_DataPath = Path.Combine(Path.GetTempPath(), "jalv-test-" + Guid.NewGuid().ToString("N"));

	protected EngineTest()
	{
		Directory.CreateDirectory(m_DataPath);
		EngineHost.PersistentDataPath = m_DataPath;
		EngineHost.Reset();
		Steamworks.SteamHost.Reset();
		EngineHost.SetBuildScenes(Program.SCENES);
	}

	/// <summary>
	/// A restart of the game: every object goes and saved data is read back.
	/// </summary>
	protected static void Restart()
	{
		EngineHost.Reset();
		Steamworks.SteamHost.Reset();
		EngineHost.SetBuildScenes(Program.SCENES);
	}

	protected static T Make<T>() where T : Component
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		EngineHost.ClearSceneBuilders();
		try { Directory.Delete(m_DataPath, true); } catch (IOException) { }
	}
}
