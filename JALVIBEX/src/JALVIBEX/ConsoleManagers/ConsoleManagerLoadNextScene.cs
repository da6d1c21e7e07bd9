/*
 * On Awake, marks the console manager scene as loaded and records the current scene name. The
 * serialized next scene, scPreMainMenu by default, is loaded only when the current scene is
 * scConsoleManagersInit.
 */
using UnityEngine;

namespace JALVIBEX.ConsoleManagers
{
	public class ConsoleManagerLoadNextScene : MonoBehaviour
	{
		public const string	SCENE_CONSOLE_MANAGERS				= "scConsoleManagersInit";
		public static bool	m_ConsoleManagerSceneHasLoaded		= false;
		public static string m_LoadedFromScene;
		
		[SerializeField]
		private string m_NextSceneToLoad = "scPreMainMenu";

		private void Awake()
		{
			LoadNextSceneNow();
		}

		private void LoadNextSceneNow()
		{
			m_ConsoleManagerSceneHasLoaded = true;
			m_LoadedFromScene = JALVIBEXApplication.loadedLevelName;
			if (JALVIBEXApplication.loadedLevelName == SCENE_CONSOLE_MANAGERS)
			{
				JALVIBEXApplication.LoadLevel(m_NextSceneToLoad);
			}
		}
	}
}
