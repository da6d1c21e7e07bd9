/*
 * Represents the local Steam account as a console user. It keeps no state, reading the account ID
 * and persona name from Steamworks on each access, and on request builds a Unity texture from the
 * account's Steam avatar. Since the ID comes from the running Steam client, all instances are
 * equal to each other and hash the same.
 */
using Steamworks;
using System;
using UnityEngine;

namespace JALVIBEX.ConsoleManagers.User
{
    public class SteamUser : IConsoleUser
    {
        public SteamUser()
        {
        }
        public CSteamID SteamIDPlayer
        {
            get
            {
                return Steamworks.SteamUser.GetSteamID();
            }
        }

        /// <summary>
        /// The 64-bit Steam ID written as decimal digits, the form SteamUserProfileDisplayModule
        /// parses back with ulong.TryParse.
        /// </summary>
        public string UserUniqueID
        {
            get
            {
                return Steamworks.SteamUser.GetSteamID().m_SteamID.ToString();
            }
        }

        public string UserDisplayName
        {
            get
            {
                return SteamFriends.GetPersonaName();
            }
        }

        public override bool Equals(object a_Other)
        {
            SteamUser _Other = a_Other as SteamUser;
            return _Other != null && _Other.UserUniqueID == UserUniqueID;
        }

        public override int GetHashCode()
        {
            return UserUniqueID.GetHashCode();
        }

        /// <summary>
        /// Every path calls back before returning; the avatar is looked up once with no retry, and
        /// any exception is reported as (false, null).
        /// </summary>
        public void GetUserIconAsync(ConsoleUserManager.UserIconSize a_IconSize, Action<bool, Texture2D> a_Callback)
        {
            if (a_Callback == null)
            {
                return;
            }

            try
            {
                CSteamID _SteamID = Steamworks.SteamUser.GetSteamID();
                int _IconNumber = 0;
                switch (a_IconSize)
                {
                    case ConsoleUserManager.UserIconSize.Large:
                        _IconNumber = SteamFriends.GetLargeFriendAvatar(_SteamID);
                        break;

                    case ConsoleUserManager.UserIconSize.Medium:
                        _IconNumber = SteamFriends.GetMediumFriendAvatar(_SteamID);
                        break;

                    case ConsoleUserManager.UserIconSize.Small:
                    default:
                        _IconNumber = SteamFriends.GetSmallFriendAvatar(_SteamID);
                        break;
                }

                // Check if we have a valid image
                if (_IconNumber == -1)
                {
                    Debug.LogError("Avatar not yet loaded, try again later.");

                    a_Callback(false, null);
                }
                else if (_IconNumber == 0)
                {
                    Debug.LogError("No avatar found.");

                    a_Callback(false, null);
                }
                else
                {
                    uint _AvatarWidth = 0;
                    uint _AvatarHeight = 0;

                    bool _ImageSizeSuccess = SteamUtils.GetImageSize(_IconNumber, out _AvatarWidth, out _AvatarHeight);

                    // Four bytes per RGBA pixel, e.g. a 64 by 64 avatar needs 16384 bytes; the
                    // same count is passed to GetImageRGBA as the buffer size.
                    byte[] ImageData = new byte[_AvatarWidth * _AvatarHeight * 4];

                    if (SteamUtils.GetImageRGBA(_IconNumber, ImageData, (int)(_AvatarWidth * _AvatarHeight * 4)))
                    {
                        // Created without mipmaps and as linear, then filled from the raw buffer,
                        // whose first row lands at y = 0, the bottom of a Unity texture.
                        Texture2D _UnflippedUserAvatar = new Texture2D((int)_AvatarWidth, (int)_AvatarHeight, TextureFormat.RGBA32, false, true);
                        _UnflippedUserAvatar.LoadRawTextureData(ImageData);
                        _UnflippedUserAvatar.Apply();

                        Texture2D _FlippedAvatar = new Texture2D(_UnflippedUserAvatar.width, _UnflippedUserAvatar.height);

                        // Mirrors the rows: pixel (x, y) moves to (x, height - y - 1), so with
                        // height 64 row 0 becomes row 63 and the buffer's first row ends up at the
                        // top.
                        for (int x = 0; x < _UnflippedUserAvatar.width; x++)
                        {
                            for (int y = 0; y < _UnflippedUserAvatar.height; y++)
                            {
                                _FlippedAvatar.SetPixel(x, _UnflippedUserAvatar.height - y - 1, _UnflippedUserAvatar.GetPixel(x, y));
                            }
                        }

                        _FlippedAvatar.Apply();
                        // Only the intermediate texture is destroyed; the flipped one goes to the
                        // caller, who then owns it.
                        UnityEngine.Object.Destroy(_UnflippedUserAvatar);

                        a_Callback(true, _FlippedAvatar);
                    }
                    else
                    {
                        Debug.LogError("Failed to get image RGBA!");

                        a_Callback(false, null);
                    }
                }
            }
            catch (Exception)
            {
                a_Callback(false, null);
            }
        }
    }
}
