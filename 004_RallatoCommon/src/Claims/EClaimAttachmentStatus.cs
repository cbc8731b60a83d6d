using System.ComponentModel;

namespace Rallato.Common.Claims
{
    /// <summary>
    /// Status of an Claim Attachment
    /// </summary>
    public enum EClaimAttachmentStatus : short
    {
        /// <summary>
        /// Unknown
        /// </summary>
        [Description("Unknown")]Unknown = 0,

        /// <summary>
        /// Rejected
        /// </summary>
        [Description("Rejected")] Rejected,

        /// <summary>
        /// Received
        /// </summary>
        [Description("Received")] Received,

        /// <summary>
        /// Accepted
        /// </summary>
        [Description("Accepted")] Accepted,

        /// <summary>
        /// NeaError
        /// </summary>
        [Description("Attachment ID Error")] NeaError,
    }
}
