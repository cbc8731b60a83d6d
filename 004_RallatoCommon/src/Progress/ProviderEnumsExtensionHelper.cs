using System;
using System.Text;

namespace Rallato.Common.Progress
{
    /// <summary>
    /// Provider and staff ids are up to four characters; the legacy layer carries them packed into
    /// one int, one ASCII byte a character, the first character in the lowest byte.
    /// </summary>
    public static class ProviderEnumsExtensionHelper
    {
        public static string ConvertToProviderId(this int providerId)
        {
            return Encoding.ASCII.GetString(BitConverter.GetBytes(providerId)).TrimEnd('\0', ' ');
        }

        public static int ConvertProviderIdToInt(this string providerId)
        {
            byte[] bytes = new byte[4];
            Encoding.ASCII.GetBytes((providerId ?? string.Empty).Trim(), 0, Math.Min(4, (providerId ?? string.Empty).Trim().Length), bytes, 0);
            return BitConverter.ToInt32(bytes, 0);
        }
    }
}
