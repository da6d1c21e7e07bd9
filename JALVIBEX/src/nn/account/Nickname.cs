using System;
using System.Runtime.InteropServices;

namespace nn.account
{
    // User nickname.
    [StructLayout(LayoutKind.Sequential)]
    public struct Nickname
    {
        public const int NameBytesMax = 32;     // Buffer size of user nickname. This does not include the null terminator.

        /// <summary>
        /// 33 is NameBytesMax plus one for the null terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string name;  // User nickname.

        public override string ToString()
        {
            return this.name;
        }
    }
}
