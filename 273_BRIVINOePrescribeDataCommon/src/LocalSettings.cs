/*
 * Holds a provider load threshold and a last warning date, which start at 3000 and
 * DateTime.MinValue.
 */
using System;

namespace BRIVINO.ePrescribe.Data.Common
{
    public class LocalSettings
    {
        public LocalSettings()
        {
            providerLoadThreshold = 3000;
            lastWarningDate = DateTime.MinValue;
        }

        public int providerLoadThreshold { get; set; }

        public DateTime lastWarningDate { get; set; }
    }
}
