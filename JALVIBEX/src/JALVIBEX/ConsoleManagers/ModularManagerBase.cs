using System.Collections.Generic;
using UnityEngine;

namespace JALVIBEX.ConsoleManagers
{
	/// <summary>
	/// A persistent console manager that picks the module for the platform this run is on.
	/// Initialise registers and starts that module once; later calls do nothing.
	/// </summary>
	public class ModularManagerBase<TManager, TModule> : MonoBehaviourSingletonPersistent<TManager>
		where TManager : MonoBehaviour
		where TModule : class, IModularModuleBase
	{
		protected List<TModule> m_ModulesList = new List<TModule>();
		protected bool m_IsInitialised = false;

		/// <summary>
		/// One platform at a time: the Editor in the editor, Steam where the build lists the STEAM
		/// define, otherwise the platform the game runs on (Editor where none fits).
		/// </summary>
		public static SupportedModulePlatforms CurrentPlatform
		{
			get
			{
				if( Application.isEditor )
				{
					return SupportedModulePlatforms.Editor;
				}
				if( jalvibexBuildHelper.HasDefine( "STEAM" ) )
				{
					return SupportedModulePlatforms.Steam;
				}
				switch( Application.platform )
				{
					case RuntimePlatform.XboxOne:	return SupportedModulePlatforms.XboxOne;
					case RuntimePlatform.PS4:		return SupportedModulePlatforms.PS4;
					case RuntimePlatform.WiiU:		return SupportedModulePlatforms.WiiU;
					case RuntimePlatform.Android:	return SupportedModulePlatforms.GooglePlay;
					default:						return SupportedModulePlatforms.Editor;
				}
			}
		}

		protected override void Awake()
		{
			base.Awake();
		}

		protected virtual void OnDestroy()
		{
			for( int i = 0; i < m_ModulesList.Count; ++i )
			{
				m_ModulesList[i].Shutdown();
			}
			m_ModulesList.Clear();
			m_IsInitialised = false;
		}

		public virtual void Initialise()
		{
			if( m_IsInitialised )
			{
				return;
			}
			m_IsInitialised = true;

			TModule module = GetModuleForPlatform( CurrentPlatform );
			if( module != null )
			{
				RegisterNewModule( module );
			}
			Debug.Log( typeof(TManager).Name + " initialised for " + CurrentPlatform + ( module != null ? " with " + module.GetType().Name : " with no module" ) + "." );
		}

		/// <summary>
		/// The base choice is no module.
		/// </summary>
		protected virtual TModule GetModuleForPlatform( SupportedModulePlatforms a_Platform )
		{
			return null;
		}

		public virtual void RegisterNewModule( TModule a_ModuleToRegister )
		{
			m_ModulesList.Add( a_ModuleToRegister );
			a_ModuleToRegister.Initialise( this );
		}
	}
}
