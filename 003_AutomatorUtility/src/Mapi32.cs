/*
 * Declares MAPISendMail and two classes laid out sequentially as ANSI structs, matching the Simple
 * MAPI message and attachment descriptors. Recips and Files are raw pointers, so recipient and
 * file descriptor arrays must sit in unmanaged memory, with RecipCount and FileCount set to match.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Automator.Utility
{
    public static class Mapi32
    {
        /// <summary>
        /// With this flag MAPI may show a logon dialog. MapiDialog makes it show the compose window
        /// instead of sending silently.
        /// </summary>
        public const uint MapiLogonUi = 0x00000001;
        public const uint MapiDialog = 0x00000008;

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        public static extern uint MAPISendMail(IntPtr session, IntPtr userInterfaceParam, MapiMessage message, uint flags, uint reserved);

        /// <summary>
        /// Because this is a class, the marshaler passes a pointer to it, which is what
        /// MAPISendMail expects. Field order must match the native struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public class MapiMessage
        {
            public uint Reserved;
            public string Subject = string.Empty;
            public string NoteText = string.Empty;
            public string MessageType;
            /// <summary>
            /// Defaults to the time the object is built, in the "yyyy/MM/dd HH:mm" form that Simple
            /// MAPI uses.
            /// </summary>
            public string DateReceived = DateTime.Now.ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture);
            public string ConversationID = string.Empty;
            public uint Flags;
            public IntPtr Originator = IntPtr.Zero;
            public uint RecipCount;
            public IntPtr Recips = IntPtr.Zero;
            public uint FileCount;
            public IntPtr Files = IntPtr.Zero;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public class MapiFileDesc
        {
            public uint Reserved;
            public uint Flags;
            /// <summary>
            /// Setting this to all ones (-1) tells MAPI not to place the attachment inside the note
            /// text.
            /// </summary>
            public uint Position = 0xFFFFFFFF;
            public string PathName = string.Empty;
            public string FileName = string.Empty;
            public IntPtr FileType = IntPtr.Zero;
        }
    }
}
