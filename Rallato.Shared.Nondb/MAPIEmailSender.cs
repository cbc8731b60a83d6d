using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rallato.Shared.Nondb
{
    /// <summary>An e-mail to hand to the mail client: recipients, attachments, subject and text.</summary>
    public class EmailData
    {
        public readonly List<string> Recipients = new List<string>();
        public readonly List<string> AttachmentFileNames = new List<string>();
        public string strSubject = string.Empty;
        public string message = string.Empty;

        public void AddRecipientToName(string address)
        {
            Recipients.Add(address);
        }

        public void AddAttachmentFileName(string fileName)
        {
            AttachmentFileNames.Add(fileName);
        }
    }

    /// <summary>
    /// Sends an e-mail through Simple MAPI (MAPISendMail in mapi32.dll): the user's mail client opens the message.
    /// </summary>
    public class MAPIEmailSender
    {
        private const int MAPI_LOGON_UI = 0x1;
        private const int MAPI_DIALOG = 0x8;
        private const int MAPI_TO = 1;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiRecipDesc
        {
            public int reserved;
            public int recipClass;
            public string name;
            public string address;
            public int eIDSize;
            public IntPtr entryID;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiFileDesc
        {
            public int reserved;
            public int flags;
            public int position = -1;
            public string path;
            public string name;
            public IntPtr type;
        }

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

        /// <summary>Hands the mail to the mail client (with its dialog when showDialog); returns the MAPI result, 0 on success.</summary>
        public static int SendEmail(EmailData data, bool showDialog)
        {
            MapiMessage msg = new MapiMessage { subject = data.strSubject, noteText = data.message };
            List<IntPtr> blocks = new List<IntPtr>();
            try
            {
                msg.recipCount = data.Recipients.Count;
                msg.recips = Marshal(data.Recipients, a => new MapiRecipDesc { recipClass = MAPI_TO, name = a, address = "SMTP:" + a }, blocks);
                msg.fileCount = data.AttachmentFileNames.Count;
                msg.files = Marshal(data.AttachmentFileNames, f => new MapiFileDesc { path = f, name = System.IO.Path.GetFileName(f) }, blocks);
                return MAPISendMail(IntPtr.Zero, IntPtr.Zero, msg, showDialog ? MAPI_LOGON_UI | MAPI_DIALOG : MAPI_LOGON_UI, 0);
            }
            finally
            {
                foreach (IntPtr p in blocks)
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(p);
            }
        }

        private static IntPtr Marshal<T>(List<string> items, Func<string, T> make, List<IntPtr> blocks)
        {
            if (items.Count == 0)
                return IntPtr.Zero;
            int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(T));
            IntPtr block = System.Runtime.InteropServices.Marshal.AllocHGlobal(size * items.Count);
            blocks.Add(block);
            for (int i = 0; i < items.Count; i++)
                System.Runtime.InteropServices.Marshal.StructureToPtr(make(items[i]), new IntPtr(block.ToInt64() + i * size), false);
            return block;
        }
    }
}
