/*
 * Steam profile display module: it holds no state, turns a target user ID string into a CSteamID,
 * and either opens the Steam overlay on that user or fetches their avatar as a texture. Avatar
 * lookups that fail are retried every two seconds, up to ten lookups in all. The retries run as
 * coroutines on the persistent StaticMonoBehaviourEvents singleton, because this class is not a
 * MonoBehaviour. The boolean results tell UserProfileDisplayManager whether this module accepted a
 * request, so it knows whether to try another module.
 */
using JALVIBEX.ConsoleManagers.User;
using Steamworks;
using System;
using System.Collections;
using UnityEngine;

namespace JALVIBEX.ConsoleManagers.UserProfileDisplay
{
    public class SteamUserProfileDisplayModule : IUserProfileDisplayModule, IModularModuleBase
    {
        public SteamUserProfileDisplayModule()
        {
        }

        public void Initialise(MonoBehaviour a_UserProfileDisplayManagerMB)
        {
        }

        public void Shutdown()
        {
        }

        /// <summary>
        /// Returns false when the ID is not a plain unsigned decimal number, e.g. a dummy ID like
        /// "Dummy_0", or when Steam throws, so the manager tries the next module; the requesting
        /// user is not used.
        /// </summary>
        public bool ShowUserProfile(IConsoleUser a_RequestingUser, string a_TargetUserID)
        {
            // Convert the user ID into a ulong to be cast to a target CSteamID type
            //(Show the steam overlay for the userclicked on)
            try
            {
                ulong _IDNumber = 0;
                if (ulong.TryParse(a_TargetUserID, out _IDNumber))
                {
                    SteamFriends.ActivateGameOverlayToUser("steamid", new CSteamID(_IDNumber));
                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// True means the ID parsed and this module now answers the callback, possibly seconds
        /// later and possibly with failure; false means the callback is never invoked by this
        /// module.
        /// </summary>
        public bool GetUserIconAsync(IConsoleUser a_RequestingUser, string a_TargetUserID, ConsoleUserManager.UserIconSize a_IconSize, Action<bool/* a_Success */, Texture2D/* a_Texture2D */> a_Callback)
        {
            // Convert the user ID into a ulong to be cast to a target CSteamID type
            try
            {
                // convert the user ID into a Steam ID type
                ulong _TargetUserNumber = 0;
                if (ulong.TryParse(a_TargetUserID, out _TargetUserNumber))
                {
                    CSteamID _SteamIDTarget = new CSteamID(_TargetUserNumber);

                    Steam_GetUserIconAsync(_SteamIDTarget, a_IconSize, a_Callback, 0);

                    return true;
                }
            }
            catch { }
            return false;
        }

        private IEnumerator Retry_Steam_GetUserIconAsync(CSteamID a_TargetSteamID, ConsoleUserManager.UserIconSize a_IconSize, Action<bool/* a_Success */, Texture2D/* a_Texture2D */> a_Callback, int a_AttemptNumber)
        {
            // WaitForSeconds counts scaled time, so the wait does not advance while Time.timeScale
            // is 0.
            yield return new WaitForSeconds(2f);

            a_AttemptNumber++;
            Steam_GetUserIconAsync(a_TargetSteamID, a_IconSize, a_Callback, a_AttemptNumber);
        }

        private void Steam_GetUserIconAsync(CSteamID a_TargetSteamID, ConsoleUserManager.UserIconSize a_IconSize, Action<bool/* a_Success */, Texture2D/* a_Texture2D */> a_Callback, int a_AttemptNumber)
        {
            // Attempts count from 0, so lookups 0 to 9 run with a two-second wait after each
            // failure; the call with 10 fails at once, about 20 seconds after the first try. The
            // callback is invoked without a null check here and on success, so it must be
            // non-null.
            if (a_AttemptNumber >= 10)
            {
                a_Callback(false, null);
            }
            else
            {
                try
                {
                    int _IconNumber = 0;
                    switch (a_IconSize)
                    {
                        case ConsoleUserManager.UserIconSize.Large:
                            _IconNumber = SteamFriends.GetLargeFriendAvatar(a_TargetSteamID);
                            break;

                        case ConsoleUserManager.UserIconSize.Medium:
                            _IconNumber = SteamFriends.GetMediumFriendAvatar(a_TargetSteamID);
                            break;

                        case ConsoleUserManager.UserIconSize.Small:
                        default:
                            _IconNumber = SteamFriends.GetSmallFriendAvatar(a_TargetSteamID);
                            break;
                    }

                    // Check if we have a valid image
                    if (_IconNumber == -1)
                    {
                        // Unlike SteamUser, both a not-yet-loaded handle (-1) and a missing avatar
                        // (0) lead to a retry rather than an immediate failure.
                        Debug.LogError("Avatar not yet loaded, try again later.");

                        MonoBehaviourSingletonPersistent<StaticMonoBehaviourEvents>.Instance.StartCoroutine(
                            Retry_Steam_GetUserIconAsync(a_TargetSteamID, a_IconSize, a_Callback, a_AttemptNumber));
                    }
                    else if (_IconNumber == 0)
                    {
                        Debug.LogError("No avatar found.");

                        MonoBehaviourSingletonPersistent<StaticMonoBehaviourEvents>.Instance.StartCoroutine(
                            Retry_Steam_GetUserIconAsync(a_TargetSteamID, a_IconSize, a_Callback, a_AttemptNumber));
                    }
                    else
                    {
                        uint _AvatarWidth = 0;
                        uint _AvatarHeight = 0;

                        bool _ImageSizeSuccess = SteamUtils.GetImageSize(_IconNumber, out _AvatarWidth, out _AvatarHeight);

                        // Four bytes per RGBA pixel; the loop below maps row y to row height - y -
                        // 1, so the buffer's first row ends up at the top of the texture.
                        byte[] ImageData = new byte[_AvatarWidth * _AvatarHeight * 4];

                        if (SteamUtils.GetImageRGBA(_IconNumber, ImageData, (int)(_AvatarWidth * _AvatarHeight * 4)))
                        {
                            Texture2D _UnflippedUserAvatar = new Texture2D((int)_AvatarWidth, (int)_AvatarHeight, TextureFormat.RGBA32, false, true);
                            _UnflippedUserAvatar.LoadRawTextureData(ImageData);
                            _UnflippedUserAvatar.Apply();

                            Texture2D _FlippedAvatar = new Texture2D(_UnflippedUserAvatar.width, _UnflippedUserAvatar.height);

                            for (int x = 0; x < _UnflippedUserAvatar.width; x++)
                            {
                                for (int y = 0; y < _UnflippedUserAvatar.height; y++)
                                {
                                    _FlippedAvatar.SetPixel(x, _UnflippedUserAvatar.height - y - 1, _UnflippedUserAvatar.GetPixel(x, y));
                                }
                            }

                            _FlippedAvatar.Apply();
                            UnityEngine.Object.Destroy(_UnflippedUserAvatar);

                            a_Callback(true, _FlippedAvatar);
                        }
                        else
                        {
                            Debug.LogError("Failed to get image RGBA!");

                            // A failed pixel copy is retried like a missing avatar.
                            MonoBehaviourSingletonPersistent<StaticMonoBehaviourEvents>.Instance.StartCoroutine(
                                Retry_Steam_GetUserIconAsync(a_TargetSteamID, a_IconSize, a_Callback, a_AttemptNumber));
                        }
                    }
                }
                catch
                {
                    // An exception ends the request at once with no retry.
                    if (a_Callback != null)
                    {
                        a_Callback(false, null);
                    }
                }
            }
        }
    }
}
