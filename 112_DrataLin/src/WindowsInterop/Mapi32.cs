/*
 * Declares the Simple MAPI call that hands a message to the system mail client, together with the
 * structures it reads. A MapiMessage carries subject and body text plus pointers to recipient and
 * attachment arrays, whose counts must match those arrays, and a MapiFileDesc describes one
 * attachment. Being sequential-layout classes, they are marshalled as pointers to native
 * structures.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace DrataLin.WindowsInterop
{
    internal static class Mapi32
    {
        internal const uint MapiLogonUi = 0x00000001;
        /// <summary>
        /// MapiLogonUi lets MAPI show a logon prompt if needed, and MapiDialog opens the send
        /// dialog so the user can edit before sending.
        /// </summary>
        internal const uint MapiDialog = 0x00000008;

        [ DllImport( "MAPI32.DLL", CharSet = CharSet.Ansi ) ]
        internal static extern uint MAPISendMail(
            IntPtr session,               // Handle for the active MAPI session
            IntPtr userInterfaceParam,    // Must be 0
            MapiMessage message,          // Mail Message
            uint flags,                   // Flags
            uint reserved );              // Must be 0

        [ StructLayout( LayoutKind.Sequential ) ]
        internal class MapiMessage
        {
            internal uint Reserved;
            internal string Subject = string.Empty;
            internal string NoteText = string.Empty;
            internal string MessageType;
            internal string DateReceived = DateTime.Now.ToString( "yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture );
            internal string ConversationID = string.Empty;
            internal uint Flags;
            internal IntPtr Originator = IntPtr.Zero; // struct pointer
            internal uint RecipCount;
            internal IntPtr Recips = IntPtr.Zero; // struct pointer
            internal uint FileCount;
            internal IntPtr Files = IntPtr.Zero; // struct pointer
        }

        [ StructLayout( LayoutKind.Sequential ) ]
        internal class MapiFileDesc
        {
            internal uint Reserved;
            internal uint Flags;
            /// <summary>
            /// 0xFFFFFFFF tells MAPI not to place the attachment at a position within the body
            /// text.
            /// </summary>
            internal uint Position = 0xFFFFFFFF;
            internal string PathName = string.Empty;
            internal string FileName = string.Empty;
            internal IntPtr FileType = IntPtr.Zero;
        }
    }
}
