/*
 * Carries one claim attachment as eight JSON-mapped strings, with the file content itself held as
 * a Base64 string, and can copy itself into another instance.
 */
using ClaimsApi.Dto_Interfaces;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using ClaimsApi.Dao_Interfaces;

namespace ClaimsApi.Dto
{
    public class ClaimAttachmentDto : IClaimAttachmentDto
    {

        [JsonProperty("attachmentControlNbr")]
        public string AttachmentControlNbr { get; set; }
        [JsonProperty("attachmentReqNbr")]
        public string AttachmentReqNbr { get; set; }
        [JsonProperty("attachmentTransmissionCd")]
        public string AttachmentTransmissionCd { get; set; }
        [JsonProperty("attachmentTypeCd")]
        public string AttachmentTypeCd { get; set; }
        [JsonProperty("comment")]
        public string Comment { get; set; }
        [JsonProperty("fileName")]
        public string FileName { get; set; }
        [JsonProperty("imageOrientation")]
        public string ImageOrientation { get; set; }
        /// <summary>
        /// The whole file travels in this one string, so its length grows with the attachment;
        /// CopyTo hands the same string reference to the target rather than a second copy of the
        /// data.
        /// </summary>
        [JsonProperty("imageInBase64")]
        public string ImageInBase64 { get; set; }
        /// <summary>
        /// Overwrites all eight values on the target, nulls included, so the target must be
        /// non-null.
        /// </summary>
        public void CopyTo(ClaimAttachmentDto copyToAttachment)
        {
            copyToAttachment.AttachmentControlNbr = this.AttachmentControlNbr;
            copyToAttachment.AttachmentReqNbr = this.AttachmentReqNbr;
            copyToAttachment.AttachmentTransmissionCd = this.AttachmentTransmissionCd;
            copyToAttachment.AttachmentTypeCd = this.AttachmentTypeCd;
            copyToAttachment.Comment = this.Comment;
            copyToAttachment.FileName = this.FileName;
            copyToAttachment.ImageOrientation = this.ImageOrientation;
            copyToAttachment.ImageInBase64 = this.ImageInBase64;
        }
    }
}
