using System.ComponentModel;

namespace Rallato.Common.Claims
{
    /// <summary>
    /// Values are fixed from Invalid at -1 through FullMouthSeries at 2, and later members count on
    /// from 2, so inserting a member shifts IntroOral and everything after it.
    /// </summary>
    public enum EAttachmentRequirement : int
    {
        /// <summary>
        /// Invalid 
        /// </summary>
        [Description("Invalid")]
        Invalid = -1,

        /// <summary>
        /// No requirement
        /// </summary>
        [Description("None")]
        None = 0,

        /// <summary>
        /// Diagnosis attachment
        /// </summary>
        [Description("Diagnosis")]
        Diagnosis = 1,

        /// <summary>
        /// Full mouth series x-rays
        /// </summary>
        [Description("Full Mouth Series")]
        FullMouthSeries = 2,

        /// <summary>
        /// Intra Oral attachment
        /// </summary>
        [Description("Intra-oral Photo")]
        IntroOral,

        /// <summary>
        /// Narrative attachment
        /// </summary>
        [Description("Narrative")]
        Narrative,

        /// <summary>
        /// Panoramic x-ray
        /// </summary>
        [Description("Panoramic Film")]
        Panoramic,

        /// <summary>
        /// Periodontal charting attachment
        /// </summary>
        [Description("Periodontal Charting")]
        PeriodontalChart,

        /// <summary>
        /// Report attachment
        /// </summary>
        [Description("Report")]
        Report,

        /// <summary>
        /// X-ray attachment
        /// </summary>
        [Description("X-RAY")]
        XRay

    }
}
