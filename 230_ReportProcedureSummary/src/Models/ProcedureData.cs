/*
 * XML node for one procedure code, carrying its providers' totals. Sorting uses a natural order on
 * the displayed title instead of the id.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Rallato.Common.Helpers;

namespace Report.ProcedureSummary.Models
{
    public class ProcedureData : RecordData<int>
    {
        public ProcedureData()
        {
        }

        public ProcedureData(int id, ReportPartData completedProcedures, ReportPartData completedYTDProcedures) : base(id, completedProcedures, completedYTDProcedures)
        {
            // Only this constructor creates Providers; the parameterless one leaves it null.
            this.Providers = new List<RecordData<string>>();
        }

        [XmlElement("Providers")]
        public List<RecordData<string>> Providers { get; set; }

        /// <summary>
        /// Compares titles, so a sorted list follows the text shown in the report rather than the
        /// numeric id.
        /// </summary>
        public override int CompareTo(RecordData<int> other)
        {
            return new NaturalComparer().Compare(this.CompletedProcedures.Title, other.CompletedProcedures.Title);
        }
    }
}
