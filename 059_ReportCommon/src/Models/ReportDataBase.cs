using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Report.Common.Models
{
    /// <summary>
    /// Base of the data that an HTML report serializes and transforms: the scripts and style sheets that
    /// its page embeds (BaseHTMLReportMain adds the report's print dependencies).
    /// </summary>
    [Serializable]
    public abstract class ReportDataBase
    {
        [XmlArray("JSDependencies"), XmlArrayItem("Dependency")]
        public List<string> JSDependencies { get; set; } = new List<string>();

        [XmlArray("CssDependencies"), XmlArrayItem("Dependency")]
        public List<string> CssDependencies { get; set; } = new List<string>();
    }
}
