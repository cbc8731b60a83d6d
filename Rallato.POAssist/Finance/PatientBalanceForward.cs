using System;
using Rallato.Common.Progress;
using Rallato.PORep;
using Rallato.PORep.Production;

namespace Rallato.POAssist.Finance
{
    /// <summary>
    /// A patient's ledger balance: the sum of the patient's posted ledger entries of the family
    /// (admin.fullproclog rows of the guarantor that are not planned, existing work or conditions),
    /// credits being stored as negative amounts.
    /// </summary>
    public class PatientBalanceForward
    {
        private readonly int _patientId;
        private readonly int _guarantorId;

        public PatientBalanceForward(int patientId, int guarantorId)
        {
            _patientId = patientId;
            _guarantorId = guarantorId;
        }

        /// <summary>The patient's balance from the entries dated up to the end of the given day.</summary>
        public decimal GetPatBalanceForwardByDate(DateTime date)
        {
            decimal balance = 0m;
            DateTime end = date.Date.AddDays(1);
            foreach (ProcLogRecord entry in ProcLogRecord.ByGuarID(_guarantorId))
            {
                if (entry.PatId != _patientId || entry.Date >= end)
                    continue;
                switch (entry.ChartStatus)
                {
                    case EChartStatus.Undefined:
                    case EChartStatus.TreatmentPlanA:
                    case EChartStatus.TreatmentPlanB:
                    case EChartStatus.TreatmentPlanC:
                    case EChartStatus.Existing:
                    case EChartStatus.ExistingOther:
                    case EChartStatus.Condition:
                    case EChartStatus.PerioCharting:
                    case EChartStatus.RejectedTxCaseStatus:
                        continue;
                }
                balance += entry.Amount;
            }
            return balance;
        }
    }
}
