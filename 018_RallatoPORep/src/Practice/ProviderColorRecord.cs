using System;
using System.Collections.Generic;
using System.Drawing;
using Rallato.PORep.Production;

namespace Rallato.PORep.Practice
{
    /// <summary>
    /// A provider's colour in the appointment book: the first four bytes of the provider's undated
    /// schedule row (admin.rscuse), a Windows COLORREF (red in the low byte), as the practice's own
    /// row holds its colour (PracticeInfoStruct.rgbColor).
    /// </summary>
    public static class ProviderColorRecord
    {
        private static readonly Dictionary<string, Color> _cache = new Dictionary<string, Color>();

        /// <summary>Starts a new load: each provider's colour is read again, once, and kept for the rows that follow.</summary>
        public static void LoadProviderCaches(Rallato.Persist.Core.Connection con)
        {
            lock (_cache)
                _cache.Clear();
        }

        /// <summary>The provider's colour, opaque; white for a provider without a schedule row.</summary>
        public static Color FindRGBColorByProvid(string provId)
        {
            Color color;
            lock (_cache)
            {
                if (provId != null && _cache.TryGetValue(provId, out color))
                    return color;
            }
            color = ReadColor(provId);
            if (provId != null)
                lock (_cache)
                    _cache[provId] = color;
            return color;
        }

        private static Color ReadColor(string provId)
        {
            if (!string.IsNullOrEmpty(provId))
            {
                foreach (RscUseRecord record in RscUseRecord.GetDefaultByRscId(provId, DateTime.MinValue))
                {
                    byte[] data = record.RscData;
                    if (data != null && data.Length >= 4)
                        return Color.FromArgb(255, data[0], data[1], data[2]);
                }
            }
            return Color.White;
        }

        /// <summary>The same colour, for callers that draw with it directly.</summary>
        public static Color FindARGBColorByProvid(string provId) => FindRGBColorByProvid(provId);
    }
}
