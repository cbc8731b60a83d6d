/*
 * Exposes Windows kernel functions for reading and writing INI-style profile strings and for
 * allocating, locking, copying into and freeing global memory blocks. Windows expects such a block
 * to go through GlobalAlloc, then GlobalLock for a usable pointer, the copy, GlobalUnlock, and
 * finally GlobalFree.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DrataLin.WindowsInterop
{
    internal static class Kernel32
    {
        [DllImport( "kernel32.dll" )]
        public static extern bool WritePrivateProfileString( string lpAppName, string lpKeyName, string lpString, string lpFileName );

        [DllImport( "kernel32.dll" )]
        public static extern uint GetPrivateProfileString( string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, uint nSize, string lpFileName );

        /// <summary>
        /// Taking the section as IntPtr lets callers pass IntPtr.Zero, which asks Windows for every
        /// section name instead of one key.
        /// </summary>
        [DllImport( "kernel32.dll" )]
        public static extern uint GetPrivateProfileString( IntPtr lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, uint nSize, string lpFileName );

        /// <summary>
        /// Maps to RtlMoveMemory, copying length bytes.
        /// </summary>
        [DllImport( "Kernel32.dll", EntryPoint = "RtlMoveMemory" )]
        public static extern void MoveMemory( IntPtr destination, IntPtr source, int length );

        [DllImport( "kernel32.dll", ExactSpelling = true )]
        public static extern IntPtr GlobalAlloc( GlobalAllocFlags flags, int size );

        [DllImport( "kernel32.dll", ExactSpelling = true )]
        public static extern IntPtr GlobalLock( IntPtr handle );

        [DllImport( "kernel32.dll", ExactSpelling = true )]
        public static extern bool GlobalUnlock( IntPtr handle );

        [DllImport( "kernel32.dll", ExactSpelling = true )]
        public static extern IntPtr GlobalFree( IntPtr handle );

        [Flags]
        public enum GlobalAllocFlags : uint
        {
            MemFixed = 0x0000,
            MemMoveable = 0x0002,
            ZeroInit = 0x0040,
            /// <summary>
            /// Combines movable and zero-initialized memory: 0x0002 | 0x0040 gives 0x0042.
            /// </summary>
            Handle = MemMoveable | ZeroInit
        }
    }
}
