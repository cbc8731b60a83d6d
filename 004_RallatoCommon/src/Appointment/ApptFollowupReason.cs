/*
 * Holds one follow-up reason as an XML element: TypeID is written as an attribute and State as the
 * element's text, for example TypeID="3" with text true.
 */
using System.Xml.Serialization;

namespace Rallato.Common.Appointment
{
    public class ApptFollowupReason
    {
        public const int MAX_APPT_REASONS = 12;

        [XmlAttribute]
        public int TypeID { get; set; }
        [XmlText]
        public bool State { get; set; }

        public ApptFollowupReason() { }
        public ApptFollowupReason(int id, bool state)
        {
            TypeID = id;
            State = state;
        }
    }
}
