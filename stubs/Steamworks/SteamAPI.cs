// Stand-in for Steam's API entry point and its callback machinery (SteamAPI, SteamAPICall_t,
// Callback<T>, CallResult<T>). No Steam client is involved: the other stand-in classes queue
// their answers here and RunCallbacks hands them out, in the order they were queued, to every
// Callback<T> of the answer's type, or to the CallResult<T> set to wait for that call.
// Answers queued while RunCallbacks runs wait for the next RunCallbacks.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	public static class SteamAPI
	{
		private static List<KeyValuePair<ulong, object>> m_Pending = new List<KeyValuePair<ulong, object>>();	// call id (0: a callback) and the answer
		private static Dictionary<Type, List<Action<object>>> m_Callbacks = new Dictionary<Type, List<Action<object>>>();
		private static Dictionary<ulong, Action<object>> m_WaitingCallResults = new Dictionary<ulong, Action<object>>();
		private static ulong m_LastCall = 0;

		public static bool Init()
		{
			return true;
		}

		// Answers not yet delivered are dropped; registered handlers stay.
		public static void Shutdown()
		{
			m_Pending.Clear();
		}

		public static void RunCallbacks()
		{
			List<KeyValuePair<ulong, object>> _Answers = m_Pending;
			m_Pending = new List<KeyValuePair<ulong, object>>();
			foreach (KeyValuePair<ulong, object> _Answer in _Answers)
			{
				Action<object> _CallResult;
				List<Action<object>> _Handlers;
				if (_Answer.Key != 0)
				{
					if (m_WaitingCallResults.TryGetValue(_Answer.Key, out _CallResult))
					{
						m_WaitingCallResults.Remove(_Answer.Key);
						_CallResult(_Answer.Value);
					}
				}
				else if (m_Callbacks.TryGetValue(_Answer.Value.GetType(), out _Handlers))
				{
					foreach (Action<object> _Handler in _Handlers.ToArray())
					{
						_Handler(_Answer.Value);
					}
				}
			}
		}

		internal static void Post(object a_Callback)
		{
			m_Pending.Add(new KeyValuePair<ulong, object>(0, a_Callback));
		}

		internal static SteamAPICall_t Answer(object a_CallResult)
		{
			m_LastCall++;
			m_Pending.Add(new KeyValuePair<ulong, object>(m_LastCall, a_CallResult));
			return new SteamAPICall_t(m_LastCall);
		}

		internal static void Register(Type a_Type, Action<object> a_Handler)
		{
			if (!m_Callbacks.ContainsKey(a_Type))
			{
				m_Callbacks[a_Type] = new List<Action<object>>();
			}
			m_Callbacks[a_Type].Add(a_Handler);
		}

		internal static void Wait(ulong a_Call, ulong a_PreviousCall, Action<object> a_Deliver)
		{
			// A CallResult waits for one call at a time: setting a new one forgets the old.
			m_WaitingCallResults.Remove(a_PreviousCall);
			m_WaitingCallResults[a_Call] = a_Deliver;
		}

		internal static void Reset()
		{
			m_Pending.Clear();
			m_Callbacks.Clear();
			m_WaitingCallResults.Clear();
		}
	}

	public struct SteamAPICall_t
	{
		public ulong m_SteamAPICall;

		public SteamAPICall_t(ulong a_Call)
		{
			m_SteamAPICall = a_Call;
		}
	}

	public enum EResult
	{
		k_EResultOK = 1,
		k_EResultNoConnection = 3,
	}

	public sealed class Callback<T> where T : struct
	{
		public static Callback<T> Create(Action<T> a_Handler)
		{
			SteamAPI.Register(typeof(T), a_Data => a_Handler((T)a_Data));
			return new Callback<T>();
		}
	}

	public sealed class CallResult<T> where T : struct
	{
		private Action<T, bool> m_Handler;
		private ulong m_Call = 0;

		public static CallResult<T> Create(Action<T, bool> a_Handler)
		{
			CallResult<T> _CallResult = new CallResult<T>();
			_CallResult.m_Handler = a_Handler;
			return _CallResult;
		}

		public void Set(SteamAPICall_t a_Call)
		{
			SteamAPI.Wait(a_Call.m_SteamAPICall, m_Call, Deliver);
			m_Call = a_Call.m_SteamAPICall;
		}

		private void Deliver(object a_Result)
		{
			m_Call = 0;
			// The answer is made in this process, so there is never an IO failure.
			m_Handler((T)a_Result, false);
		}
	}
}
