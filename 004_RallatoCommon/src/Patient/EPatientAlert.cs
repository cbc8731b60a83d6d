using System;
using System.Xml.Serialization;

namespace Rallato.Common.Patient
{
    /// <summary>
    /// When Patient alert button is pressed, what needs to be on patient alert
    /// </summary>
    [Serializable()]
    public enum EPatientAlert : short
    {
        /// <summary>
        /// XmlEnum stores each member as its number text, so renumbering or reordering breaks saved
        /// XML.
        /// </summary>
        [XmlEnum("0")]
        NoAlert = 0,
        [XmlEnum("1")]
        GeneralAlert,
        [XmlEnum("2")]
        ApptBookAlert
    }
}
