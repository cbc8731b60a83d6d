/*
 * Holds one procedure reference for XML: PType is written as an attribute and PID as the element
 * text.
 */
using System.Xml.Serialization;

namespace Rallato.Common.Appointment
{
    public class ApptProcedureInfo
    {
        public const int MAX_APPT_PROCEDURES = 20;

        [XmlAttribute]
        public int PType { get; set; }

        [XmlText]
        public int PID { get; set; }

        public ApptProcedureInfo() { }
        /// <summary>
        /// The arguments come in (id, type) order, the reverse of how Text prints them.
        /// </summary>
        public ApptProcedureInfo(int id, int type)
        {
            PID = id;
            PType = type;
        }

        /// <summary>
        /// For PType 2 and PID 15 this yields "Type: 2, Id: 15".
        /// </summary>
        public string Text => $"Type: {PType}, Id: {PID}";
    } 
}
