/*
 * Relation of a person to the patient, stored as a short; each XmlEnum attribute sets the number
 * written in XML.
 */
using System;
using System.Xml.Serialization;

namespace Rallato.Common.Patient
{
    /// <summary>
    /// Relationship to patient
    /// </summary>
    [Serializable()]
    public enum ERelationToPatient : short
    {
        [XmlEnum("0")]
        NoRelation = 0,
        [XmlEnum("1")]
        Self,
        [XmlEnum("2")]
        Spouse,
        [XmlEnum("3")]
        Child,
        [XmlEnum("4")]
        Other,
    }
}
