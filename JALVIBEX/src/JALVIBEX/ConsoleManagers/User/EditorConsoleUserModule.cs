using System;
using System.Collections.Generic;
using UnityEngine;

namespace JALVIBEX.ConsoleManagers.User
{
    public class EditorConsoleUserModule : IConsoleUserModule, IModularModuleBase
    {
        private ConsoleUserManager m_ConsoleUserManager = null;

        public EditorConsoleUserModule()
        {
        }

        public void Initialise(MonoBehaviour a_ConsoleUserManagerMB)
        {
            m_ConsoleUserManager = a_ConsoleUserManagerMB.GetComponent<ConsoleUserManager>();

            m_ConsoleUserManager.StartCoroutine(FakeUpdate());
        }

        /// <summary>
        /// Runs every frame for as long as the manager component runs coroutines; holding left Ctrl
        /// and left Alt and pressing Z reports the current primary user as signed out, which clears
        /// it and raises the sign-out event.
        /// </summary>
        private System.Collections.IEnumerator FakeUpdate()
        {
            while (true)
            {
                if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.LeftAlt))
                {
                    if (Input.GetKeyDown(KeyCode.Z))
                    {
                        if (m_ConsoleUserManager.PrimaryUser != null)
                        {
                            m_ConsoleUserManager.ConsoleUserSignedOut(m_ConsoleUserManager.PrimaryUser);
                        }
                    }
                }
                yield return null;
            }
        }

        public void Shutdown()
        {
        }

        public bool CanChangePrimaryUser()
        {
            return true;
        }

        public void DoChangePrimaryUser()
        {
        }

        public void SignInPrimaryUser(Action<bool/* a_Success */, IConsoleUser/* a_ConsoleUser */> a_Callback, int a_RequestingJoystickID)
        {
            SignInPrimaryUser_Private(a_Callback, a_RequestingJoystickID.ToString());
        }

        public void SignInPrimaryUser(Action<bool/* a_Success */, IConsoleUser/* a_ConsoleUser */> a_Callback, string a_UserUniqueID)
        {
            SignInPrimaryUser_Private(a_Callback, a_UserUniqueID);
        }

        public void SignInSecondaryUser(Action<bool/* a_Success */, IConsoleUser/* a_ConsoleUser */> a_Callback, int a_RequestingJoystickID)
        {
            SignInPrimaryUser_Private(a_Callback, a_RequestingJoystickID.ToString());
        }

        /// <summary>
        /// Calls back before returning, e.g. joystick 2 gives ID "Dummy_2"; the same tag always
        /// yields an equal user, and a null callback creates nothing.
        /// </summary>
        private void SignInPrimaryUser_Private(Action<bool/* a_Success */, IConsoleUser/* a_ConsoleUser */> a_Callback, string a_UserTag)
        {
            if (a_Callback != null)
            {
                DummyUser _DummyUser = new DummyUser("Dummy_" + a_UserTag, "Dummy User");

                a_Callback(true, _DummyUser);
            }
        }

        public bool CanAutoSignIn()
        {
            return true;
        }

        /// <summary>
        /// Builds a new list on each call, holding one dummy whose ID "DummyDummy" never matches a
        /// signed-in dummy.
        /// </summary>
        public List<IConsoleUser> GetAllUsersKnownToConsole()
        {
            List<IConsoleUser> _Users = new List<IConsoleUser>();
            _Users.Add(new DummyUser("DummyDummy", "Dummy User"));
            return _Users;
        }
    }
}
