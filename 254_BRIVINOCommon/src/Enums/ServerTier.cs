/*
 * Deployment tiers, each carrying display text in a DescriptionAttribute that can be read back
 * through reflection.
 */
using System.ComponentModel;

namespace BRIVINO.Common.Enums
{
    public enum ServerTier
    {
        /// <summary>
        /// This display text is hyphenated, unlike the member name.
        /// </summary>
        [Description("Not-Specified")]
        NotSpecified,
        [Description("Development")]
        Development,
        [Description("QA")]
        QA,
        [Description("Staging")]
        Staging,
        [Description("Beta")]
        Beta,
        [Description("Production")]
        Production
    }


}
