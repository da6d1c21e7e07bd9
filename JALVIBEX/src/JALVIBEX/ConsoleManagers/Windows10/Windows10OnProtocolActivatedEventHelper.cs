/*
 * Holds a protocol-activation URI in static state until code in the game registers for it, then
 * hands it once to every registered listener and clears it. A URI set while listeners already
 * exist is delivered at once. One set before any listener exists waits, and a newer URI replaces
 * it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace JALVIBEX.ConsoleManagers.Windows10
{
	public static class Windows10OnProtocolActivatedEventHelper
	{
		public static bool m_UnityHasStartedGame = false;

		
		/// <summary>
		/// Listeners are only ever added, so each one receives every later URI.
		/// </summary>
		private static List<Action<Uri>> m_OnProtocolActivatedEventPrivate = new List<Action<Uri>>();

		
		private static Uri m_CurrentProtocolActivatedUri = null;




		//______________________________________________________
		private static void FireOnProtocolActivatedEvent ()
		{
			if(m_OnProtocolActivatedEventPrivate.Count > 0)
			{
				for (int i = 0; i < m_OnProtocolActivatedEventPrivate.Count; i++)
				{
					// Passing null to SetCurrentProtocolActivatedUri while listeners exist still
					// calls each of them, with null.
					m_OnProtocolActivatedEventPrivate[i](m_CurrentProtocolActivatedUri);
				}

				// Cleared only after delivery, so a URI set while the list is empty stays pending.
				m_CurrentProtocolActivatedUri = null;
			}
		}



		//___________________________________________________________________________________
		public static void SetCurrentProtocolActivatedUri (Uri a_CurrentProtocolActivatedUri)
		{
			// Held until a listener is registered, or delivered now to the listeners there are.
			m_CurrentProtocolActivatedUri = a_CurrentProtocolActivatedUri;
			FireOnProtocolActivatedEvent();
		}

		//_________________________________________________________________________________________________________________________
		public static void AddOnProtocolActivatedEventListener (Action<Uri> a_OnProtocolActivatedEventListener)
		{
			if(m_OnProtocolActivatedEventPrivate != null)
			{
				m_OnProtocolActivatedEventPrivate.Add (a_OnProtocolActivatedEventListener);

				// A URI pending here was stored while the list was empty, so it goes out as soon
				// as the first listener is added.
				if(m_CurrentProtocolActivatedUri != null)
				{
					FireOnProtocolActivatedEvent();
				}
			}
		}
	}
}
