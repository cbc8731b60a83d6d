/*
 * Declares one claim attachment for JSON, with control, request, transmission and type codes, a
 * comment, file name, orientation, and the image content.
 */
using Newtonsoft.Json;

namespace ClaimsApi.Dto_Interfaces
{
    public interface IClaimAttachmentDto
    {
        [JsonProperty("attachmentControlNbr")]
        string AttachmentControlNbr { get; set; }

        [JsonProperty("attachmentReqNbr")]
        string AttachmentReqNbr { get; set; }

        [JsonProperty("attachmentTransmissionCd")]
        string AttachmentTransmissionCd { get; set; }

        [JsonProperty("attachmentTypeCd")]
        string AttachmentTypeCd { get; set; }

        [JsonProperty("comment")]
        string Comment { get; set; }

        [JsonProperty("fileName")]
        string FileName { get; set; }

        [JsonProperty("imageOrientation")]
        string ImageOrientation { get; set; }

        /// <summary>
        /// Base64 uses four characters for every three bytes, so a 300 KB image becomes about 400
        /// KB of text in the payload.
        /// </summary>
        [JsonProperty("imageInBase64")]
        string ImageInBase64 { get; set; }
    }
}
