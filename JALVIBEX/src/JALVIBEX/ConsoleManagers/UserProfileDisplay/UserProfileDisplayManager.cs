/*
 * Passes profile display and avatar requests to the registered display modules in order, stopping
 * at the first module that accepts. Every avatar delivered with success is kept in memory, so
 * later requests for the same user ID and size are answered from the cache. On Steam the Steam
 * module is used; for other platforms the base manager chooses.
 */
using JALVIBEX.ConsoleManagers.User;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JALVIBEX.ConsoleManagers.UserProfileDisplay
{
    public class UserProfileDisplayManager : ModularManagerBase<UserProfileDisplayManager, IUserProfileDisplayModule>
    {
        /// <summary>
        /// One cache entry; its Texture2D instance is handed to every later caller and is never
        /// removed or destroyed here, so callers must not destroy it.
        /// </summary>
        private class CachedUserIconDownload
        {
            public string m_TargetUserID = null;
            public ConsoleUserManager.UserIconSize m_IconSize = ConsoleUserManager.UserIconSize.Small;
            public Texture2D m_Texture2D = null;

            public CachedUserIconDownload(string a_TargetUserID, ConsoleUserManager.UserIconSize a_IconSize, Texture2D a_Texture2D)
            {
                m_TargetUserID = a_TargetUserID;
                m_IconSize = a_IconSize;
                m_Texture2D = a_Texture2D;
            }
        }

        private List<CachedUserIconDownload> m_CachedUserIconDownloads = new List<CachedUserIconDownload>();

        protected override void Awake()
        {
            base.Awake();

            RootConsoleManager.Instance.RegisterModularManagerForAutoInitialisation(this);
        }

        protected override IUserProfileDisplayModule GetModuleForPlatform(SupportedModulePlatforms a_Platform)
        {
            switch (a_Platform)
            {
                case SupportedModulePlatforms.Steam:
                    return new SteamUserProfileDisplayModule();
            }

            return base.GetModuleForPlatform(a_Platform);
        }

        /// <summary>
        /// If no module accepts the ID, nothing happens and nothing is logged.
        /// </summary>
        public void ShowUserProfile(IConsoleUser a_RequestingUser, string a_TargetUserID)
        {
            for (int i = 0; i < m_ModulesList.Count; i++)
            {
                if (m_ModulesList[i].ShowUserProfile(a_RequestingUser, a_TargetUserID))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// A cache hit calls back synchronously with success. Otherwise the modules are asked even
        /// when a_Callback is null, so the icon is still fetched and cached.
        /// </summary>
        public void GetUserIconAsync(IConsoleUser a_RequestingUser, string a_TargetUserID, ConsoleUserManager.UserIconSize a_IconSize, Action<bool/* a_Success */, Texture2D/* a_Texture2D */> a_Callback)
        {
            // Check if we've already downloaded this icon
            CachedUserIconDownload _CachedUserIconDownload = GetCachedUserIconDownload(a_TargetUserID, a_IconSize);
            if (_CachedUserIconDownload != null)
            {
                if (a_Callback != null)
                {
                    a_Callback(true, _CachedUserIconDownload.m_Texture2D);
                }
                return;
            }

            for (int i = 0; i < m_ModulesList.Count; i++)
            {
                bool _Success = m_ModulesList[i].GetUserIconAsync(a_RequestingUser, a_TargetUserID, a_IconSize, (bool a_Success, Texture2D a_Texture2D) =>
                {
                    if (a_Success)
                    {
                        AddCachedUserIconDownload(a_TargetUserID, a_IconSize, a_Texture2D);
                    }

                    if (a_Callback != null)
                    {
                        a_Callback(a_Success, a_Texture2D);
                    }
                });

                // A module that accepts may still report failure later; nothing is cached then, so
                // the next request asks again. Two requests made before either completes each add
                // an entry, and lookups return the earliest.
                if (_Success)
                {
                    return;
                }
            }

            // Reached only when no module accepted, including when none is registered.
            if (a_Callback != null)
            {
                a_Callback(false, null);
            }
        }

        private CachedUserIconDownload GetCachedUserIconDownload(string a_TargetUserID, ConsoleUserManager.UserIconSize a_IconSize)
        {
            for (int i = 0; i < m_CachedUserIconDownloads.Count; i++)
            {
                // Linear scan matching the ID by string equality and the size exactly, so each
                // size of a user is a separate entry.
                if (m_CachedUserIconDownloads[i].m_TargetUserID == a_TargetUserID &&
                    m_CachedUserIconDownloads[i].m_IconSize == a_IconSize)
                {
                    return m_CachedUserIconDownloads[i];
                }
            }

            return null;
        }

        private void AddCachedUserIconDownload(string a_TargetUserID, ConsoleUserManager.UserIconSize a_IconSize, Texture2D a_Texture2D)
        {
            CachedUserIconDownload _NewCachedUserIconDownload = new CachedUserIconDownload(a_TargetUserID, a_IconSize, a_Texture2D);
            m_CachedUserIconDownloads.Add(_NewCachedUserIconDownload);
        }
    }
}
