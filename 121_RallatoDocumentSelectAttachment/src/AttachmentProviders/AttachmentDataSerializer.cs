/*
 * Holds one attachment record as a plain set of public properties that XmlSerializer can write
 * under an Attachment root element. BaseDCAttachProvider.CreateAttachmentRecord fills one of these
 * per document page and sends the array with the broker's Attachment Add request.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Rallato.Common.Claims;
using Rallato.Common.Documents;

namespace Rallato.Document.SelectAttachment.AttachmentProviders
{
    /// <summary>
    /// Data class for serializing.
    /// </summary>
    [XmlRoot("Attachment")]
    public class AttachmentDataSerializer : IAttachmentData, IAttachmentInfo
    {
        public string AttachmentKey { get; set; }

        public string AttachmentSource { get; set; }

        public int TargetId { get; set; }

        public int Id { get; set; }

        public DateTime AttachmentAcquireDate { get; set; }
        
        public DateTime CreateDate { get; set; }

        public string Note { get; set; }

        public byte X12Id { get; set; }

        public string Description { get; set; }

        public EImageOrientation Orientation{ get; set; }
    }
}
