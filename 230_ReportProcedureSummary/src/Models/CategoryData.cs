/*
 * XML node for one category: its id and totals come from RecordData, plus a list of the category's
 * procedures. Only the full constructor creates Procedures; the parameterless one leaves it null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Report.ProcedureSummary.Models
{
    public class CategoryData : RecordData<byte>
    {
        public CategoryData()
        {
        }

        public CategoryData(byte id, ReportPartData completedProcedures, ReportPartData completedYTDProcedures) : base(id, completedProcedures, completedYTDProcedures)
        {
            this.Procedures = new List<ProcedureData>();
        }

        [XmlElement("Procedures")]
        public List<ProcedureData> Procedures { get; set; }
    }
}
