/*
 * Keeps one current game presence choice and pushes it to every registered platform module for
 * every console user. Callers first hand over the full option table with SetPresenceOptions, then
 * pick an entry by its numeric ID through UpdatePresence; the choice is applied only when it
 * differs from the current one. The current choice is sent again in two catch-up paths: when a
 * user signs in, and when a module registers after initialisation. ForceRefreshPresence clears the
 * current choice so the same entry goes out again.
 */
using JALVIBEX.ConsoleManagers.User;
using UnityEngine;

namespace JALVIBEX.ConsoleManagers.GamePresence
{
    /// <summary>
    /// A manager for spawning and updating a Game Presence module.
    /// </summary>
    public class GamePresenceManager : ModularManagerBase<GamePresenceManager, IGamePresenceModule>
    {
        /// <summary>
        /// One selectable presence entry; UpdatePresence(int) matches on m_PresenceUniqueID, and
        /// ToString feeds the log line written when the presence changes.
        /// </summary>
        public class PresenceOption
        {
            public int m_PresenceUniqueID;
            public string m_PresenceStringID;
            public string m_PresenceNiceName;

            public PresenceOption(int a_PresenceUniqueID, string a_PresenceStringID, string a_PresenceNiceName)
            {
                m_PresenceUniqueID = a_PresenceUniqueID;
                m_PresenceStringID = a_PresenceStringID;
                m_PresenceNiceName = a_PresenceNiceName;
            }

            public override string ToString()
            {
                return "PresenceOption [" + m_PresenceUniqueID + " | " + m_PresenceStringID + " | " + m_PresenceNiceName + "]";
            }
        }

        private PresenceOption[] m_AllPresenceOptions = null;
        private PresenceOption m_CurrentPresenceOption = null;

        protected override void Awake()
        {
            base.Awake();

            RootConsoleManager.Instance.RegisterModularManagerForAutoInitialisation(this);
        }

        public override void Initialise()
        {
            base.Initialise();
            // Removing the handler before adding it keeps a single subscription, since Initialise
            // runs again on every call to the private UpdatePresence.
            ConsoleUserManager.Instance.OnConsoleUserSignedIn -= ConsoleUserManager_Instance_OnConsoleUserSignedIn;
            ConsoleUserManager.Instance.OnConsoleUserSignedIn += ConsoleUserManager_Instance_OnConsoleUserSignedIn;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Unsubscribes only while a ConsoleUserManager instance still exists, so a null
            // Instance is skipped rather than dereferenced.
            if (ConsoleUserManager.Instance != null)
            {
                ConsoleUserManager.Instance.OnConsoleUserSignedIn -= ConsoleUserManager_Instance_OnConsoleUserSignedIn;
            }
        }

        /// <summary>
        /// Sends the current presence to the newly signed-in user alone; nothing is sent while no
        /// presence has been chosen yet.
        /// </summary>
        private void ConsoleUserManager_Instance_OnConsoleUserSignedIn(IConsoleUser a_UserSignedIn)
        {
            if (m_CurrentPresenceOption != null)
            {
                UpdatePresenceForUser(a_UserSignedIn, m_CurrentPresenceOption);
            }
        }

        protected override IGamePresenceModule GetModuleForPlatform(SupportedModulePlatforms a_Platform)
        {
            return base.GetModuleForPlatform(a_Platform);
        }

        public override void RegisterNewModule(IGamePresenceModule a_ModuleToRegister)
        {
            base.RegisterNewModule(a_ModuleToRegister);

            // A module registered after initialisation catches up at once: only this new module
            // receives the current presence for each known user, and earlier modules are not
            // called again.
            if (m_IsInitialised == true
                && m_CurrentPresenceOption != null)
            {
                for (int i = 0; i < ConsoleUserManager.Instance.AllUsers.Count; i++)
                {
                    a_ModuleToRegister.UpdatePresence(ConsoleUserManager.Instance.AllUsers[i], m_CurrentPresenceOption);
                }
            }
        }

        public void SetPresenceOptions(PresenceOption[] a_PresenceOptions)
        {
            m_AllPresenceOptions = a_PresenceOptions;
        }

        /// <summary>
        /// Finds the option by linear search and applies the first match, so with duplicate IDs the
        /// earlier array entry wins. For example, with option IDs 1, 2, 2, asking for 2 applies the
        /// entry at index 1; asking for 7 logs an error and leaves the current presence unchanged.
        /// </summary>
        public void UpdatePresence(int a_PresenceUniqueID)
        {
            if (m_AllPresenceOptions == null)
            {
                Debug.LogError("No presence options exist! Cannot update presence.");
                return;
            }

            for (int i = 0; i < m_AllPresenceOptions.Length; i++)
            {
                if (m_AllPresenceOptions[i].m_PresenceUniqueID == a_PresenceUniqueID)
                {
                    UpdatePresence(m_AllPresenceOptions[i]);
                    return;
                }
            }

            //If we've gotten this far, we were unable to find a matching presence option...
            Debug.LogError("No presence option with ID [" + a_PresenceUniqueID + "] exists! Cannot update presence.");
        }

        /// <summary>
        /// Only a different option triggers the per-user push; selecting the current option again
        /// does nothing, which is why ForceRefreshPresence clears it first.
        /// </summary>
        private void UpdatePresence(PresenceOption a_PresenceOption)
        {
            if (m_AllPresenceOptions == null)
            {
                Debug.LogError("No presence options exist! Cannot update presence!");
                return;
            }

            //Ensure we are initialised before trying to update the presence!
            Initialise();

            // The comparison is by reference, so a separate PresenceOption instance with equal
            // fields still counts as a change.
            if (m_CurrentPresenceOption != a_PresenceOption)
            {
                Debug.Log("Setting presence to [" + a_PresenceOption + "] (was [" + m_CurrentPresenceOption + "]).");
                m_CurrentPresenceOption = a_PresenceOption;

                for (int i = 0; i < ConsoleUserManager.Instance.AllUsers.Count; i++)
                {
                    UpdatePresenceForUser(ConsoleUserManager.Instance.AllUsers[i], m_CurrentPresenceOption);
                }
            }
        }

        private void UpdatePresenceForUser(IConsoleUser a_ConsoleUser, PresenceOption a_PresenceOption)
        {
            // Calls each registered module for this one user, in list order.
            for (int i = 0; i < m_ModulesList.Count; i++)
            {
                m_ModulesList[i].UpdatePresence(a_ConsoleUser, m_CurrentPresenceOption);
            }
        }
        
        public void ForceRefreshPresence()
        {
            // If no presence was ever set, the saved value is null and UpdatePresence compares
            // null with null, so nothing is sent.
            PresenceOption currentPresenceOption = m_CurrentPresenceOption;
            m_CurrentPresenceOption = null;
            UpdatePresence(currentPresenceOption);
        }
    }
}
