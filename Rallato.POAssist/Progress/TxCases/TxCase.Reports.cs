using System;
using System.Collections.Generic;
using Rallato.POAssist.Progress.Items;
using Rallato.PORep.TreatmentPlan;

namespace Rallato.POAssist.Progress.TxCases
{
    /// <summary>What the case reports (222's patient and practice case reports, 187) read of a case.</summary>
    public partial class TxCase
    {
        public int PatientId
        {
            get { return _record.PatientId; }
        }

        /// <summary>The date the case's financing expires (admin.txcase financeexpdate).</summary>
        public DateTime FinanceExpirationDate
        {
            get { return _record.FinanceExpDate; }
        }

        /// <summary>
        /// Whether the case counts as the planned one: a case that stands alone does; of a set of
        /// alternate cases, only the set's recommended case.
        /// </summary>
        public bool IsRecommended
        {
            get
            {
                TxCaseCaseLinkRecord link = AlternateCaseSet;
                return link == null || link.RecommendedId == CaseId;
            }
        }

        /// <summary>The latest change of the case's status; null where it has none.</summary>
        public TxCaseStatusRecord MostRecentStatusHistoryRecord
        {
            get
            {
                List<TxCaseStatusRecord> history = StatusHistory;
                return history.Count > 0 ? history[history.Count - 1] : null;
            }
        }

        /// <summary>Leaves out of the case the procedures that match (a report's filter).</summary>
        public int RemoveProcedures(Predicate<ProcedureContainer> match)
        {
            return _procedures.RemoveAll(match);
        }
    }

    public partial class TreatmentCases
    {
        /// <summary>All the patient's cases, the default case among them.</summary>
        public List<TxCase> AllCases
        {
            get { return this; }
        }

        /// <summary>Reads the patient's procedures and cases again (a new default case, changed fees).</summary>
        public void Refresh()
        {
            if (Progress != null)
                Progress.Reload();
        }
    }
}
