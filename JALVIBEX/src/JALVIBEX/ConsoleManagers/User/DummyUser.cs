/*
 * Placeholder console user with a fixed ID and display name that never provides an icon.
 */
using System;
using UnityEngine;

namespace JALVIBEX.ConsoleManagers.User
{
    public class DummyUser : IConsoleUser
    {
        private string m_UserUniqueID = string.Empty;
        private string m_UserDisplayName = string.Empty;

        public DummyUser(string a_UserUniqueID, string a_UserDisplayName)
        {
            m_UserUniqueID = a_UserUniqueID;
            m_UserDisplayName = a_UserDisplayName;
        }

        public string UserUniqueID
        {
            get
            {
                return m_UserUniqueID;
            }
        }

        public string UserDisplayName
        {
            get
            {
                return m_UserDisplayName;
            }
        }

        /// <summary>
        /// Two dummies are equal when their IDs match, so AllUsers holds at most one per ID; the
        /// hash uses the same ID, which must be non-null.
        /// </summary>
        public override bool Equals(object a_Other)
        {
            DummyUser _Other = a_Other as DummyUser;
            return _Other != null && _Other.UserUniqueID == UserUniqueID;
        }

        public override int GetHashCode()
        {
            return UserUniqueID.GetHashCode();
        }

        /// <summary>
        /// Always reports failure synchronously with a null texture; a null callback is ignored.
        /// </summary>
        public void GetUserIconAsync(ConsoleUserManager.UserIconSize a_IconSize, Action<bool, Texture2D> a_Callback)
        {
            if (a_Callback == null)
            {
                return;
            }

            a_Callback(false, null);
        }
    }
}
