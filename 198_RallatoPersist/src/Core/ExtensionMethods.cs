/*
 * Converts a character sequence into a read-only SecureString and back into a plain managed
 * string.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Rallato.Persist.Core
{
    internal static class ExtensionMethods
    {
        internal static SecureString EncryptString(this IEnumerable<char> value)
        {
            // Null input throws, while an empty sequence yields an empty read-only SecureString.
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            var secureString = new SecureString();
            foreach (var c in value)
                secureString.AppendChar(c);

            // Once it is read-only, any later AppendChar on the returned instance throws.
            secureString.MakeReadOnly();
            return secureString;
        }

        internal static string DecryptString(this SecureString value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // The unmanaged Unicode copy is zeroed and freed in the finally block even if building
            // the string fails, but the returned managed string still holds the text.
            IntPtr p = Marshal.SecureStringToCoTaskMemUnicode(value);
            try
            {
                return Marshal.PtrToStringUni(p);
            }
            finally
            {
                Marshal.ZeroFreeCoTaskMemUnicode(p);
            }
        }
    }
}
