using System;
using System.Xml.Serialization;
using Rallato.Common.Helpers;

namespace Rallato.POAssist.DTOObjects
{
    /// <summary>
    /// One thing an attachment target is tied to, as the broker passes it: its type ("CLAIM",
    /// "PATIENT", "PROCEDURE", "REQUIREMENT", ...), its id and a note on it (the claim's insurance type,
    /// the procedure's ADA code, the requirement's text). Written as &lt;EntityDetail&gt;.
    /// </summary>
    [XmlRoot("EntityDetail")]
    [XmlType("EntityDetail")]
    public class AttachmentEntityIdentifier : BasePOAssistDTO<object>
    {
        [XmlElement("EntityInfo")]
        public string EnityInfo { get; set; }

        public string EntityType { get; set; }

        public string EntityId { get; set; }

        /// <summary>True for the claim entity.</summary>
        [XmlIgnore]
        public bool IsClaim
        {
            get { return string.Equals(EntityType, "CLAIM", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>The identifier that the XML holds; null where the text is not one.</summary>
        public static AttachmentEntityIdentifier FromXML(string xml)
        {
            try
            {
                return XMLisfier.FromXML<AttachmentEntityIdentifier>(xml);
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
    }
}
