using System.ComponentModel;

namespace Rallato.Common.Documents
{
    /// <summary>
    /// No_Orientation (0) and None (1) are distinct stored values. Both are shown to users and must
    /// not be merged, and Left through Outer count on from 2.
    /// </summary>
    public enum EImageOrientation : byte
    {
        /// <summary>
        /// No Orientation ("<No Orientation>")
        /// </summary>
        [Description("No Orientation")] No_Orientation = 0,

        /// <summary>
        /// None
        /// </summary>
        [Description("<None>")] None,

        /// <summary>
        /// Left
        /// </summary>
        [Description("Left Side of Mouth")] Left,

        /// <summary>
        /// Right
        /// </summary>
        [Description("Right Side of Mouth")] Right,

        /// <summary>
        /// Entire Mouth
        /// </summary>
        [Description("Entire Mouth")] EntireMouth,

        /// <summary>
        /// Inner
        /// </summary>
        [Description("Inner")] Inner,

        /// <summary>
        /// outer
        /// </summary>
        [Description("Outer")] Outer,

        /// <summary>
        /// Normal (as acquired)
        /// </summary>
        [Description("Normal")] Normal,

        // How a claim attachment's image is to be turned (the attachment's orientation list).
        [Description("Vertical")] Vertical,
        [Description("Horizontal")] Horizontal,
        [Description("Vertical Mirrored")] VerticalMirrored,
        [Description("Horizontal Mirrored")] HorizontalMirrored,
        [Description("Rotate 180")] Rotate180,
        [Description("Rotate 90")] Rotate90,
        [Description("Rotate 270")] Rotate270,
    }
}
