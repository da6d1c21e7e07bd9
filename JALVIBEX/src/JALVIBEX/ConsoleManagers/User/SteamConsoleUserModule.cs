/*
 * Steam-backed user module: sign-in runs as a coroutine on the ConsoleUserManager found in
 * Initialise, waits one frame, then reports the local Steam account as the primary user, or a
 * DummyUser if Steam is not initialised. Initialise must be called before any sign-in, since the
 * coroutine is started on that manager. Changing the primary user is not offered, and secondary
 * sign-in always fails.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JALVIBEX.ConsoleManagers.User
{
    public class SteamConsoleUserModule : IConsoleUserModule, IModularModuleBase
    {
        private ConsoleUserManager m_ConsoleUserManager = null;

        public SteamConsoleUserModule()
        {
        }

        public void Initialise(MonoBehaviour a_ConsoleUserManagerMB)
        {
            m_ConsoleUserManager = a_ConsoleUserManagerMB.GetComponent<ConsoleUserManager>();
        }

        public void Shutdown()
        {
        }

        public bool CanAutoSignIn()
        {
            return true;
        }

        public bool CanChangePrimaryUser()
        {
            return false;
        }

        public void DoChangePrimaryUser()
        {
        }

        public void SignInPrimaryUser(Action<bool/* a_Success */, IConsoleUser/* a_ConsoleUser */> a_Callback, int a_RequestingJoystickID)
        {
            m_ConsoleUserManager.StartCoroutine(SignInPrimaryUser_Coroutine(a_Callback, a_RequestingJoystickID.ToString()));
        }

        public void SignInPrimaryUser(Action<bool/* a_Success */, IConsoleUser/* a_ConsoleUser */> a_Callback, string a_UserUniqueID)
        {
            m_ConsoleUserManager.StartCoroutine(SignInPrimaryUser_Coroutine(a_Callback, a_UserUniqueID));
        }

        public void SignInSecondaryUser(Action<bool/* a_Success */, IConsoleUser/* a_ConsoleUser */> a_Callback, int a_RequestingJoystickID)
        {
            // The one Steam account is the primary user, so there is no second account to add.
            if (a_Callback != null)
            {
                a_Callback(false, null);
            }
        }

        /// <summary>
        /// A null callback ends the coroutine with no sign-in. Because of the frame wait, the
        /// callback always arrives after SignInPrimaryUser has returned, so the manager runs it
        /// without a further delay.
        /// </summary>
        private System.Collections.IEnumerator SignInPrimaryUser_Coroutine(Action<bool/* a_Success */, IConsoleUser/* a_ConsoleUser */> a_Callback, string a_UserTag)
        {
            if (a_Callback != null)
            {
                // Make sure we wait a frame before we attempt this!
                yield return null;

                // Even without Steam, sign-in still reports success, with a dummy keyed by the
                // tag, e.g. "Dummy_0".
                if (!SteamManager.Initialized)
                {
                    Debug.LogWarning("Steam is not initialised on your machine. If you want to login with Steam, please make sure steam is running in the background.");
                    DummyUser _DummyUser = new DummyUser("Dummy_" + a_UserTag, "Dummy User");
                    m_ConsoleUserManager.PrimaryUser = _DummyUser;
                    a_Callback(true, _DummyUser);
                    yield break;
                }

                // The tag is unused on this path; PrimaryUser is set here before the callback, and
                // the manager's callback sets it again and adds the user to AllUsers.
                SteamUser _SteamUser = new SteamUser();
                m_ConsoleUserManager.PrimaryUser = _SteamUser;
                a_Callback(true, _SteamUser);
            }
        }

        /// <summary>
        /// Reading the returned user's properties calls into Steamworks, so Steam must be
        /// initialised.
        /// </summary>
        public List<IConsoleUser> GetAllUsersKnownToConsole()
        {
            List<IConsoleUser> _Users = new List<IConsoleUser>();
            _Users.Add(new SteamUser());
            return _Users;
        }
    }
}
