/*
 * Reads joystick state through winmm: the supported device count and one device's axis positions
 * and pressed buttons.
 */
using System.Runtime.InteropServices;

namespace DrataLin.WindowsInterop
{
    internal static class WinMM
    {
        public const int JoyErrorNoError = 0;
        public const int JoyButton1 = 0x0001;
        public const int JoyButton2 = 0x0002;

        public struct JoyInfo
        {
            public int XPosition;
            public int YPosition;
            public int ZPosition;
            /// <summary>
            /// Bit flags tested against JoyButton1 or JoyButton2; Buttons 3 means both are down.
            /// </summary>
            public int Buttons;
        }

        [DllImport( "winmm.dll", EntryPoint = "joyGetNumDevs" )]
        public static extern int JoyGetNumDevs();

        [DllImport( "winmm.dll", EntryPoint = "joyGetPos" )]
        public static extern int JoyGetPos( int joyId, ref JoyInfo joyInfo );
    }
}
