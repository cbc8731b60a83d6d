using System;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;
using Rallato.Common.Documents;

namespace Automator.Pelnero
{
    /// <summary>
    /// Reads the broker's claim target data and the attachments already on a claim (166).
    /// </summary>
    public partial class PelneroHelper
    {
        /// <summary>
        /// &lt;TargetData&gt;&lt;Target&gt;entity&lt;/Target&gt;&lt;LinkedEntities&gt;&lt;EntityDetail&gt;...&lt;/LinkedEntities&gt;&lt;/TargetData&gt;,
        /// each entity with EntityInfo, EntityType and EntityId.
        /// </summary>
        public TargetData XmlToTargetData(string xml)
        {
            using (var reader = new StringReader(xml))
                return (TargetData) new XmlSerializer(typeof(TargetData)).Deserialize(reader);
        }

        /// <summary>
        /// Reads an attachment as <see cref="Attachment.ToXmlString"/> writes it.
        /// </summary>
        public Attachment XmlToAttachment(string xml)
        {
            XElement root = XElement.Parse(xml);
            string orientation = Value(root, "Orientation");
            string date = Value(root, "AttachmentAcquireDate");
            return new Attachment
            {
                AttachmentKey = Value(root, "AttachmentKey"),
                AttachmentSource = Value(root, "AttachmentSource"),
                AttachmentAcquireDate = string.IsNullOrEmpty(date) ? DateTime.MinValue : (DateTime) root.Element("AttachmentAcquireDate"),
                X12Id = byte.TryParse(Value(root, "X12Id"), out byte x12) ? x12 : (byte) 0,
                Description = Value(root, "Description"),
                Note = Value(root, "Note"),
                Orientation = string.IsNullOrEmpty(orientation) ? EImageOrientation.No_Orientation : (EImageOrientation) Enum.Parse(typeof(EImageOrientation), orientation)
            };
        }
    }
}
