/*
 * Serializes one attachment's key, source, acquire date, X12Id, description, note and orientation
 * as an XML string.
 */
using Automator.Connector;
using Rallato.Common.Documents;
using System;
using System.Xml.Linq;

namespace Automator.Pelnero
{
    public class Attachment
    {
        public string AttachmentKey { get; set; }

        public string AttachmentSource { get; set; }

        public DateTime AttachmentAcquireDate { get; set; }

        public byte X12Id { get; set; }

        public string Description { get; set; }

        public string Note { get; set; }

        public EImageOrientation Orientation { get; set; }

        /// <summary>
        /// Builds an Attachment element with one child per property in a fixed order. The enum is
        /// written by name, and a null string gives an empty child element.
        /// </summary>
        public string ToXmlString()
        {
            return new XElement("Attachment",
                new XElement("AttachmentKey", AttachmentKey),
                new XElement("AttachmentSource", AttachmentSource),
                new XElement("AttachmentAcquireDate", AttachmentAcquireDate),
                new XElement("X12Id", X12Id),
                new XElement("Description", Description),
                new XElement("Note", Note),
                new XElement("Orientation", Orientation)).ToString();
        }
    }
}
