using System;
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
        /// <summary>The provider's colour, opaque; white for a provider without a schedule row.</summary>
        public static Color FindRGBColorByProvid(string provId)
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
