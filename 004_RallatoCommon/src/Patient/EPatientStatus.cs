using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Rallato.Common.Patient
{
	/// <summary>
	/// Patient Status
	/// </summary>
	[Serializable]
    public enum EPatientStatus : byte
    {
        /// <summary>
        /// Unspecified status
        /// </summary>
        [XmlEnum("0")]
        Undefined = 0X0
            ,
        /// <summary>
        /// Active Patient
        /// </summary>
        [XmlEnum("1")]
        Patient = 0X01
            ,
        /// <summary>
        /// Non-Active patient
        /// </summary>
        [XmlEnum("2")]
        [Description("Non-Patient")]
        NonPatient = 0X02
            ,
        /// <summary>
        /// Inactive Patient
        /// </summary>
        [XmlEnum("3")]
        Inactive = 0X03
            ,
        /// <summary>
        /// Archived Patient
        /// </summary>
        [XmlEnum("4")]
        Archived = 0X04
    }
}
