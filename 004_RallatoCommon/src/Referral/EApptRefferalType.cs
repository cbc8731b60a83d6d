/*
 * Who referred an appointment, written to XML as 0 or 1.
 */
using System.Xml.Serialization;

namespace Rallato.Common.Referral
{
    public enum EApptRefferalType : byte
    {
        [XmlEnum("0")]
        ByPatient = 0,
        [XmlEnum("1")]
        ByDrOther
    }
}
