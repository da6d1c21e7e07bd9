/*
 * Tracks the signed-in console users and passes user queries to one platform module, the Steam
 * module on Steam and the editor module on every other platform. When a module is registered,
 * sign-in requests go to the first registered module. Its callback is deferred through a coroutine
 * so the caller's callback never runs before SignInPrimaryUser returns. The manager then makes
 * that user the primary user and adds it to AllUsers, raising OnConsoleUserSignedIn only when the
 * user was not already listed. Modules report sign-outs through ConsoleUserSignedOut, which
 * removes the user and raises OnConsoleUserSignedOut.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace JALVIBEX.ConsoleManagers.User
{
    public class ConsoleUserManager : ModularManagerBase<ConsoleUserManager, IConsoleUserModule>
    {
        /// <summary>
        /// Keys are UserUniqueID followed by the icon size name, e.g. ID "Dummy_0" with Medium
        /// gives "Dummy_0Medium"; being static, entries are shared by every manager instance and
        /// outlive any one of them.
        /// </summary>
        private static Dictionary<string, Texture2D> m_CachedUserImagesDict = new Dictionary<string, Texture2D>();

        private IConsoleUserModule m_PrimaryConsoleUserModule = null;
        /// <summary>
        /// Caches the first registered module the first time it is read with a non-empty list;
        /// later reads return that module even if the list changes. It is null while no module is
        /// registered, which every public method checks before delegating.
        /// </summary>
        private IConsoleUserModule PrimaryConsoleUserModule
        {
            get
            {
                if (m_PrimaryConsoleUserModule == null && m_ModulesList.Count > 0)
                {
                    m_PrimaryConsoleUserModule = m_ModulesList[0];
                }
                return m_PrimaryConsoleUserModule;
            }
        }

        /// <summary>
        /// Users are compared with Equals, so two objects with the same UserUniqueID count once;
        /// AllUsers returns this list itself, so callers who modify it change the manager's state.
        /// </summary>
        private List<IConsoleUser> m_AllUsers = new List<IConsoleUser>();

        public List<IConsoleUser> AllUsers
        {
            get
            {
                return m_AllUsers;
            }
        }

        private IConsoleUser m_PrimaryUser = null;
        /// <summary>
        /// Setting also feeds LastValidPrimaryUser, which drops null, so after a sign-out or user
        /// change it still holds the last non-null primary user.
        /// </summary>
        public IConsoleUser PrimaryUser
        {
            get
            {
                return m_PrimaryUser;
            }
            set
            {
                m_PrimaryUser = value;
                LastValidPrimaryUser = value;
            }
        }

        private IConsoleUser m_LastValidPrimaryUser = null;

        public IConsoleUser LastValidPrimaryUser
        {
            get
            {
                return m_LastValidPrimaryUser;
            }
            private set
            {
                if (value != null)
                {
                    m_LastValidPrimaryUser = value;
                }
            }
        }

        public event Action<IConsoleUser> OnConsoleUserSignedIn;

        private void OnConsoleUserSignedInEvent(IConsoleUser a_UserSignedIn)
        {
            if (OnConsoleUserSignedIn != null)
            {
                OnConsoleUserSignedIn(a_UserSignedIn);
            }
        }

        public event Action<IConsoleUser> OnConsoleUserSignedOut;

        private void OnConsoleUserSignedOutEvent(IConsoleUser a_UserSignedOut)
        {
            if (OnConsoleUserSignedOut != null)
            {
                OnConsoleUserSignedOut(a_UserSignedOut);
            }
        }

        public enum UserIconSize
        {
            Small,
            Medium,
            Large,
        }

        protected override void Awake()
        {
            base.Awake();

            RootConsoleManager.Instance.RegisterModularManagerForAutoInitialisation(this);
        }

        /// <summary>
        /// Any platform other than Steam, including ones not listed, falls back to the editor
        /// module.
        /// </summary>
        protected override IConsoleUserModule GetModuleForPlatform(SupportedModulePlatforms a_Platform)
        {
            switch (a_Platform)
            {
                case SupportedModulePlatforms.Editor:
                default:
                    return new EditorConsoleUserModule();

                case SupportedModulePlatforms.Steam:
                    return new SteamConsoleUserModule();
            }
        }

        /// <summary>
        /// Null users and users already present by Equals are skipped without raising the sign-in
        /// event, so signing in the same ID twice is silent the second time.
        /// </summary>
        private void AddNewConsoleUser(IConsoleUser a_ConsoleUserToAdd)
        {
            if (a_ConsoleUserToAdd != null &&
                m_AllUsers.Contains(a_ConsoleUserToAdd) == false)
            {
                m_AllUsers.Add(a_ConsoleUserToAdd);

                OnConsoleUserSignedInEvent(a_ConsoleUserToAdd);
            }
        }

        /// <summary>
        /// Raises no event itself; ConsoleUserSignedOut raises it afterwards. The list removal
        /// matches by Equals, while the primary check below compares references with ==.
        /// </summary>
        private void RemoveConsoleUser(IConsoleUser a_ConsoleUserToRemove)
        {
            m_AllUsers.Remove(a_ConsoleUserToRemove);

            if (a_ConsoleUserToRemove == PrimaryUser)
            {
                PrimaryUser = null;
            }
        }

        /// <summary>
        /// The base registration runs first, so a second module is still added and only logged; it
        /// is never consulted, because PrimaryConsoleUserModule keeps returning the first one.
        /// </summary>
        public override void RegisterNewModule(IConsoleUserModule a_ModuleToRegister)
        {
            base.RegisterNewModule(a_ModuleToRegister);

            if (m_ModulesList.Count > 1)
            {
                Debug.LogError("Registering multiple different Console User Modules is not supported. Can only handle one user management system at a time.");
            }
        }

        public bool CanAutoSignIn()
        {
            if (PrimaryConsoleUserModule != null)
            {
                return PrimaryConsoleUserModule.CanAutoSignIn();
            }
            return false;
        }

        public bool CanChangePrimaryUser()
        {
            if (PrimaryConsoleUserModule != null)
            {
                return PrimaryConsoleUserModule.CanChangePrimaryUser();
            }
            return false;
        }

        /// <summary>
        /// A NotSupportedException from the module is logged as info and any other exception as an
        /// error, so nothing propagates. Whatever happened, and even with no module, the primary
        /// user and AllUsers are then cleared without sign-out events, while LastValidPrimaryUser
        /// keeps its old value.
        /// </summary>
        public void DoChangePrimaryUser()
        {
            if (PrimaryConsoleUserModule != null)
            {
                try
                {
                    PrimaryConsoleUserModule.DoChangePrimaryUser();
                }
                catch (NotSupportedException)
                {
                    Debug.Log("Change primary user not supported on this module.");
                }
                catch (Exception e)
                {
                    Debug.LogError("Change primary user exception [" + e + "].");
                }
            }

            PrimaryUser = null;
            AllUsers.Clear();
        }

        /// <summary>
        /// A null callback makes this a no-op and the module is not asked; with no module the
        /// callback fires at once with (false, null).
        /// </summary>
        public void SignInPrimaryUser(Action<bool/* a_Success */, IConsoleUser/* a_ConsoleUser */> a_Callback, int a_RequestingJoystickID)
        {
            if (a_Callback != null)
            {
                if (PrimaryConsoleUserModule != null)
                {
                    // Set to true as soon as the module call returns. A module that calls back
                    // synchronously, like the editor module, finds it still false, so the work is
                    // pushed one frame later; a later callback, like the Steam module's after its
                    // frame wait, runs at once.
                    bool _HasOneFramePassed = false;

                    PrimaryConsoleUserModule.SignInPrimaryUser((bool a_Success, IConsoleUser a_ConsoleUser) =>
                    {
                        int frameDelay = 0;
                        if (_HasOneFramePassed == false)
                        {
                            frameDelay = 1;
                        }

                        CallFunctionDelayed(frameDelay, () =>
                        {
                            // Assigned even on failure: a null user clears PrimaryUser but leaves
                            // LastValidPrimaryUser, and AddNewConsoleUser skips it.
                            this.PrimaryUser = a_ConsoleUser;
                            AddNewConsoleUser(a_ConsoleUser);

                            a_Callback(a_Success, a_ConsoleUser);
                        });
                    }, a_RequestingJoystickID);

                    _HasOneFramePassed = true;
                }
                else
                {
                    Debug.LogError("No Console User Module to handle this sign in request!");

                    a_Callback(false, null);
                }
            }
        }

        public void SignInPrimaryUser(Action<bool/* a_Success */, IConsoleUser/* a_ConsoleUser */> a_Callback, string a_UserUniqueID)
        {
            if (a_Callback != null)
            {
                if (PrimaryConsoleUserModule != null)
                {
                    bool _HasOneFramePassed = false;

                    PrimaryConsoleUserModule.SignInPrimaryUser((bool a_Success, IConsoleUser a_ConsoleUser) =>
                    {
                        int frameDelay = 0;
                        if (_HasOneFramePassed == false)
                        {
                            frameDelay = 1;
                        }

                        CallFunctionDelayed(frameDelay, () =>
                        {
                            this.PrimaryUser = a_ConsoleUser;
                            AddNewConsoleUser(a_ConsoleUser);

                            a_Callback(a_Success, a_ConsoleUser);
                        });
                    }, a_UserUniqueID);

                    _HasOneFramePassed = true;
                }
                else
                {
                    Debug.LogError("No Console User Module to handle this sign in request!");

                    a_Callback(false, null);
                }
            }
        }

        /// <summary>
        /// Called by modules, e.g. the editor module's Ctrl+Alt+Z handler; the event is raised even
        /// if the user was not in AllUsers.
        /// </summary>
        public void ConsoleUserSignedOut(IConsoleUser a_ConsoleUserSignedOut)
        {
            RemoveConsoleUser(a_ConsoleUserSignedOut);

            OnConsoleUserSignedOutEvent(a_ConsoleUserSignedOut);
        }

        private static Texture2D GetCachedUserImageForUser(IConsoleUser a_ConsoleUser, UserIconSize a_IconSize)
        {
            if (a_ConsoleUser != null)
            {
                string _CacheUniqueID = a_ConsoleUser.UserUniqueID + a_IconSize;
                if (m_CachedUserImagesDict.ContainsKey(_CacheUniqueID))
                {
                    return m_CachedUserImagesDict[_CacheUniqueID];
                }
            }

            return null;
        }

        /// <summary>
        /// a_ConsoleUser must be non-null, as its ID is read without a check; an existing entry
        /// with the same key is overwritten.
        /// </summary>
        private static void SetCachedUserImageForUser(IConsoleUser a_ConsoleUser, UserIconSize a_IconSize, Texture2D a_CachedImage)
        {
            string _CacheUniqueID = a_ConsoleUser.UserUniqueID + a_IconSize;
            m_CachedUserImagesDict[_CacheUniqueID] = a_CachedImage;
        }

        /// <summary>
        /// Returns null when no module is registered, so callers must handle null as well as an
        /// empty list.
        /// </summary>
        public List<IConsoleUser> GetAllUsersKnownToConsole()
        {
            if (PrimaryConsoleUserModule != null)
            {
                return PrimaryConsoleUserModule.GetAllUsersKnownToConsole();
            }
            return null;
        }

        private void CallFunctionDelayed(int a_FrameDelay, Action a_Action)
        {
            StartCoroutine(CallFunctionDelayed_Coroutine(a_FrameDelay, a_Action));
        }

        /// <summary>
        /// Each yield return null waits one frame, so a delay of 1 runs the action on the next
        /// frame. A delay of 0 or less runs it inside StartCoroutine, before CallFunctionDelayed
        /// returns. The coroutine belongs to this component and stops if its GameObject is disabled
        /// or destroyed, and the action is then never run.
        /// </summary>
        private IEnumerator CallFunctionDelayed_Coroutine(int a_FrameDelay, Action a_Action)
        {
            for (int i = 0; i < a_FrameDelay; i++)
            {
                yield return null;
            }

            a_Action();
        }
    }
}
