/*
 * Holds one row of the credit-balance allocation view and builds display text from it. Patient
 * joins the name parts with markers, Provider prefixes inactive providers, and Balance repeats
 * Amount.
 */
using System;
using System.Text;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.Progress;
using Rallato.Persist.Common;

namespace Rallato.PORep
{
    [TableMapping("v_allocatecreditbalance"), IgnoreAutoTimestamp()]
    public class AllocateCreditBalanceRecord : Persistent
    {
        [ColumnMapping("patient_id")]
        public int PatientId { get; set; }
        [ColumnMapping("guar_id")]
        public int GuarId { get; set; }
        [ColumnMapping("last_name")]
        public string LastName { get; set; }
        [ColumnMapping("first_name")]
        public string FirstName { get; set; }
        [ColumnMapping("preferred_name")]
        public string PreferredName { get; set; }
        [ColumnMapping("patient_status")]
        public short PatientStatus { get; set; }
        [ColumnMapping("chart_num")]
        public string ChartNum { get; set; }
        [ColumnMapping("proc_id")]
        public int ProcId { get; set; }
        [ColumnMapping("amount")]
        public decimal Amount { get; set; }
        [ColumnMapping("provider_id")]
        public string ProviderId { get; set; }
        [ColumnMapping("chart_status")]
        public EChartStatus ChartStatus { get; set; }
        [ColumnMapping("proclog_class")]
        public EProcLogClass ProclogClass { get; set; }
        [ColumnMapping("proclog_order")]
        public int ProclogOrder { get; set; }
        [ColumnMapping("provider_status")]
        public bool IsProviderStatusInactive { get; set; }

        /// <summary>
        /// Produces "Last, First " and then either "* " when the patient is their own guarantor, or
        /// "&lt;A&gt; " when the provider is inactive. The guarantor check wins if both hold. A
        /// non-blank preferred name follows in parentheses, then the chart number in brackets. For
        /// example, with GuarId == PatientId, PreferredName "Pat" and ChartNum "C1", the result is
        /// "Last, First * (Pat)[C1]".
        /// </summary>
        public string Patient
        {
            get
            {
                StringBuilder result = new StringBuilder(LastName + ", " + FirstName + " ");
                if (GuarId == PatientId)
                    result.Append("* ");
                else if (IsProviderStatusInactive)
                    result.Append("<A> ");
                if (PreferredName.Trim().Length > 0)
                    result.Append("(" + PreferredName.Trim() + ")");
                result.Append("[" + ChartNum + "]");
                return result.ToString();
            }
        }
        public string Provider { get { return GetProviderString(ProviderId, IsProviderStatusInactive); } }
        /// <summary>
        /// An inactive provider gets "&lt;I&gt;" before the id, and a null id then yields just
        /// "&lt;I&gt;". An active provider with a null id gives an empty string. Otherwise the id
        /// is returned unchanged.
        /// </summary>
        public static string GetProviderString(string provId, bool isInactive)
        {
            if (!isInactive && provId == null)
                return "";
            return isInactive ? "<I>" + provId : provId;
        }
        public decimal Balance { get { return Amount; } }
    }
}
