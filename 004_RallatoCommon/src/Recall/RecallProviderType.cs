using System;
using System.Xml.Serialization;

namespace Rallato.Common.Recall
{
	/// <summary>
	/// Selects which provider to use in recall list/report
	/// </summary>
	[Serializable]
    public enum RecallProviderType : byte
    {
        /// <summary>
        /// XmlEnum stores the numbers as text; SpecificProvider, 3, needs a provider chosen
        /// elsewhere.
        /// </summary>
        [XmlEnum("0")]
        Undefined = 0X0
	    , 
        [XmlEnum("1")]
	    Provider1 = 0x1
	    ,
        [XmlEnum("2")]
        Provider2 = 0X2
	    ,
        [XmlEnum("3")]
        SpecificProvider = 0X3
    }
}
