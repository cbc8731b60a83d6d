using System;
using System.Collections.Generic;
using Rallato.Common.Progress;
using Rallato.Common.Referral;
using Rallato.Common.TxPresenter;
using Rallato.Persist;
using Rallato.POAssist.Progress.Items;
using Rallato.PORep.TreatmentPlan;

namespace Rallato.POAssist.Progress.TxCases
{
    /// <summary>
    /// A case's status (admin.txcase status), its history (admin.txcasestatus, one row a change),
    /// the set of alternate cases it is linked with (admin.txcasecase) and the referral of its
    /// procedures.
    /// </summary>
    public partial class TxCase
    {
        public ECaseStatus Status
        {
            get { return _record.Status; }
        }

        /// <summary>The case's status changes, oldest first.</summary>
        public List<TxCaseStatusRecord> StatusHistory
        {
            get
            {
                List<TxCaseStatusRecord> history = new List<TxCaseStatusRecord>();
                if (CaseId == 0)
                    return history;
                foreach (TxCaseStatusRecord record in TxCaseStatusRecord.LoadByCaseId(CaseId))
                    history.Add(record);
                history.Sort((a, b) => a.ModifiedDate != b.ModifiedDate ? a.ModifiedDate.CompareTo(b.ModifiedDate) : a.CaseStatusId.CompareTo(b.CaseStatusId));
                return history;
            }
        }

        /// <summary>The latest status change as "Status (date)"; the case's status where it has no history.</summary>
        public string MostRecentHistoryStatusString
        {
            get
            {
                List<TxCaseStatusRecord> history = StatusHistory;
                if (history.Count == 0)
                    return Status.StringValue();
                TxCaseStatusRecord last = history[history.Count - 1];
                return last.Status.StringValue() + " (" + last.ModifiedDate.ToShortDateString() + ")";
            }
        }

        /// <summary>The link of this case with its alternate cases; null where the case stands alone.</summary>
        public TxCaseCaseLinkRecord AlternateCaseSet
        {
            get
            {
                if (CaseId == 0)
                    return null;
                EntityCollection<TxCaseCaseLinkRecord> links = TxCaseCaseLinkRecord.LoadByCaseId(CaseId);
                return links != null && links.Count > 0 ? links[0] : null;
            }
        }

        /// <summary>
        /// Whether the case may take this status; where not, message tells the user why. No status
        /// (Undefined) is never legal, a completed case keeps its status, a pre-authorization needs
        /// the patient's insurance of that position, and a case is completed only when none of its
        /// procedures is still planned.
        /// </summary>
        public bool IsStatusChangeLegal(ECaseStatus newStatus, out string message)
        {
            message = string.Empty;
            if (newStatus == ECaseStatus.Undefined)
            {
                message = "Please select the new status of the case.";
                return false;
            }
            if (Status == ECaseStatus.Completed)
            {
                message = "This case is completed; its status can no longer be changed.";
                return false;
            }
            if (newStatus == ECaseStatus.PreAuthPrim || newStatus == ECaseStatus.PreAuthSec)
            {
                Patient patient = TreamentCases != null && TreamentCases.Progress != null ? TreamentCases.Progress.Patient : null;
                bool hasInsurance = patient != null && (newStatus == ECaseStatus.PreAuthPrim ? patient.HasPrimaryDentalIns : patient.HasSecondaryDentalIns);
                if (!hasInsurance)
                {
                    message = "The patient has no " + (newStatus == ECaseStatus.PreAuthPrim ? "primary" : "secondary") + " dental insurance to pre-authorize this case with.";
                    return false;
                }
            }
            if (newStatus == ECaseStatus.Completed)
            {
                foreach (ProcedureContainer procedure in _procedures)
                {
                    if (procedure.ChartStatus == EChartStatus.TreatmentPlanA || procedure.ChartStatus == EChartStatus.TreatmentPlanB
                        || procedure.ChartStatus == EChartStatus.TreatmentPlanC)
                    {
                        message = "The case still has procedures that are not completed.";
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Gives the case its new status and writes the change to its history. Accepting or
        /// rejecting a case of a linked set makes it the set's recommended case and rejects the
        /// others.
        /// </summary>
        public DBOpResult ChangeCaseStatus(ECaseStatus newStatus, string comment, DateTime when)
        {
            if (!WriteStatus(_record, newStatus, comment, when))
                return new DBOpResult(EDBResult.Failed);
            if (newStatus == ECaseStatus.Accepted || newStatus == ECaseStatus.Rejected)
            {
                TxCaseCaseLinkRecord link = AlternateCaseSet;
                if (link != null)
                {
                    link.RecommendedId = CaseId;
                    if (!link.Update())
                        return new DBOpResult(EDBResult.Failed);
                    foreach (int otherId in new[] { link.TxCaseId1, link.TxCaseId2, link.TxCaseId3, link.TxCaseId4 })
                    {
                        if (otherId == 0 || otherId == CaseId)
                            continue;
                        TxCase other = TreamentCases != null ? TreamentCases.GetCase(otherId) : null;
                        TxCaseRecord otherRecord = other != null ? other._record : new TxCaseRecord(otherId);
                        if (otherRecord.Status != ECaseStatus.Rejected && !WriteStatus(otherRecord, ECaseStatus.Rejected, comment, when))
                            return new DBOpResult(EDBResult.Failed);
                    }
                }
            }
            TreamentCases?.OnInfoChanged(EInfoChangedReason.ProcedureStatusUpdate);
            return new DBOpResult(EDBResult.Success);
        }

        private static bool WriteStatus(TxCaseRecord record, ECaseStatus status, string comment, DateTime when)
        {
            TxCaseStatusRecord change = new TxCaseStatusRecord();
            change.CaseId = record.TxCaseId;
            change.Status = status;
            change.Comment = comment ?? string.Empty;
            change.ModifiedDate = when;
            if (!change.Insert())
                return false;
            record.Status = status;
            return record.Update();
        }

        /// <summary>Refers each procedure of the case to the referral (admin.fullproclog reftype, refid).</summary>
        public bool ReferCaseProcedures(EProviderReferralType referralType, int referralId)
        {
            bool ok = true;
            foreach (ProcedureContainer procedure in _procedures)
                ok &= procedure.Refer(referralType, referralId);
            return ok;
        }
    }
}
