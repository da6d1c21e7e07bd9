using System;
using System.Collections.Generic;
using UnityEngine;

namespace JALVIBEX.ConsoleManagers
{
	/// <summary>
	/// Initialises the console managers that register with it, on its next frame, in the order
	/// they registered (so every manager of the scene exists by then), and gives its own modules
	/// UpdateLoop every frame.
	/// </summary>
	public class RootConsoleManager : ModularManagerBase<RootConsoleManager, IRootConsoleModule>
	{
		private List<Action> m_ManagersToInitialise = new List<Action>();

		protected override void Awake()
		{
			base.Awake();
			Initialise();
		}

		public void RegisterModularManagerForAutoInitialisation<TManager, TModule>( ModularManagerBase<TManager, TModule> a_Manager )
			where TManager : MonoBehaviour
			where TModule : class, IModularModuleBase
		{
			m_ManagersToInitialise.Add( a_Manager.Initialise );
		}

		private void Update()
		{
			while( m_ManagersToInitialise.Count > 0 )
			{
				Action initialise = m_ManagersToInitialise[0];
				m_ManagersToInitialise.RemoveAt( 0 );
				initialise();
			}

			for( int i = 0; i < m_ModulesList.Count; ++i )
			{
				m_ModulesList[i].UpdateLoop();
			}
		}
	}
}
