using ClaimsApi.Dto_Interfaces;
using Newtonsoft.Json;

namespace ClaimsApi.Dto.ClaimStatus
{
    /// <summary>
    /// Attachment status as received in JSON. The date stays an ISO string and is not parsed.
    /// </summary>
    public class AttachmentStatusDto : IAttachmentStatusDto
    {
        /// <summary>
        /// The NEA for an attachment 
        /// example: a5de71e4-4abb-400f-9ad7-dc8087bbb4b7
        /// </summary>
        [JsonProperty("neaNumber")]
        public string AttachmentId { get; set; }
        /// <summary>
        /// The status of an attachment.
        /// </summary>
        [JsonProperty("attachmentStatus")]
        public string AttachmentStatus { get; set; }
        /// <summary>
        /// More details about the attachment status
        /// </summary>
        [JsonProperty("attachmentStatusDetail")]
        public string AttachmentStatusDetail { get; set; }
        /// <summary>
        /// The date of the attachment status
        /// Valid date example: "2023-10-10T23:30:21.104Z"
        /// </summary>
        [JsonProperty("attachmentStatusDate")]
        public string AttachmentStatusDate { get; set; }
        /// <summary>
        /// The filename
        /// example: See - Image (250).png
        /// </summary>
        [JsonProperty("fileName")]
        public string FileName { get; set; }

        /// <summary>
        /// Copies only id, status and date. Detail and file name on the target are always cleared
        /// to null, not copied.
        /// </summary>
        public void CopyTo(AttachmentStatusDto copyTo)
        {
            copyTo.AttachmentId = this.AttachmentId;
            copyTo.AttachmentStatus = this.AttachmentStatus;
            copyTo.AttachmentStatusDate = this.AttachmentStatusDate;
            copyTo.AttachmentStatusDetail = null;
            copyTo.FileName = null;
        }
    }
}
