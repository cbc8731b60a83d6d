using System;
using Rallato.Persist;
using Rallato.PORep.HealthHistory;

namespace HealthHistoryAlerts
{
    /// <summary>
    /// One row of the alert list: a patient's health-history link joined with its item
    /// (PopupAlertForm's query over admin.hhlinkpat_item and admin.hhitem).
    /// </summary>
    public class HealthHistoryAlertsRecord
    {
        [ColumnMapping("patid")]
        public int Patid { get; set; }

        [ColumnMapping("description")]
        public string Description { get; set; }

        [ColumnMapping("hhtype")]
        public HHTYPE Hhtype { get; set; }

        [ColumnMapping("reporteddate")]
        public DateTime Reporteddate { get; set; }

        public string ReporteddateStr
        {
            get { return this.Reporteddate.ToShortDateString(); }
        }

        [ColumnMapping("critical")]
        public bool Critical { get; set; }

        [ColumnMapping("note")]
        public string Note { get; set; }

        [ColumnMapping("popup")]
        public bool Popup { get; set; }
    }
}
