/*
 * Patient sex, stored as a short; XmlEnum writes each value as its number, so Undefined (0) stays
 * apart from Unknown (3).
 */
using System;
using System.Xml.Serialization;

namespace Rallato.Common.Patient
{
    /// <summary>
    /// Patient sex
    /// </summary>
    [Serializable()]
    public enum ESex : short
    {
        [XmlEnum("0")]
        Undefined = 0,
        [XmlEnum("1")]
        Male,
        [XmlEnum("2")]
        Female,
        [XmlEnum("3")]
        Unknown
    }
}
