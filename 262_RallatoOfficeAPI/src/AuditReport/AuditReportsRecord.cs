/*
 * A report record that carries DODA_Data and copies it into the base record through SetDodaRec
 * just before the base Insert stores it.
 */
using Rallato.PORep.Misc;

namespace Rallato.Office.API.AuditReport
{
    // CLASS: Audit Report Record ================================================
    public class AuditReportsRecord : ReportBasicRecord
    {
        // Properties
        public StandardReport_DODA DODA_Data { get; set; }
        // Constructors
        public AuditReportsRecord() : base()
        {
        }

        public AuditReportsRecord(string foo, string foo2) : base()
        {
        }
        /// <summary>
        /// DODA_Data is applied on every insert, so set it before calling Insert; con is passed
        /// through unchanged.
        /// </summary>
        public override bool Insert(Rallato.Persist.Common.IConnection con = null)
        {
            SetDodaRec(DODA_Data);
            return base.Insert(con);
        }
    }
}
