using System.Collections.Generic;
using System.Text;
using Rallato.Common.TxPresenter;
using Rallato.POAssist.Progress.Items;
using Rallato.PORep.TreatmentPlan;

namespace Rallato.POAssist.Progress.TxCases
{
    /// <summary>A patient's treatment case (admin.txcase) with the procedures planned in it.</summary>
    public partial class TxCase
    {
        private readonly TxCaseRecord _record;
        private readonly List<ProcedureContainer> _procedures = new List<ProcedureContainer>();

        public TxCase(TxCaseRecord record)
        {
            _record = record;
        }

        public TxCaseRecord TxCaseRecord
        {
            get { return _record; }
        }

        public int CaseId
        {
            get { return _record.TxCaseId; }
        }

        public string Description
        {
            get { return _record.Description; }
        }

        public ECasePriority Priority
        {
            get { return _record.Priority; }
        }

        public string Note
        {
            get { return _record.Note; }
        }

        public byte FinanceDescId
        {
            get { return _record.FinanceDescId; }
        }

        public bool IsDefaultCase
        {
            get { return _record.IsDefault; }
        }

        /// <summary>The case's procedures in visit order (then date, then as they were entered).</summary>
        public IProgressItemContainer[] FilteredProcedures
        {
            get
            {
                List<ProcedureContainer> sorted = new List<ProcedureContainer>(_procedures);
                sorted.Sort((a, b) => a.TxCaseVistNumber != b.TxCaseVistNumber ? a.TxCaseVistNumber.CompareTo(b.TxCaseVistNumber)
                    : a.Date != b.Date ? a.Date.CompareTo(b.Date) : a.ProcedureId.CompareTo(b.ProcedureId));
                return sorted.ToArray();
            }
        }

        internal List<ProcedureContainer> Procedures
        {
            get { return _procedures; }
        }

        public override string ToString()
        {
            return Description;
        }
    }

    /// <summary>The treatment cases of a patient.</summary>
    public partial class TreatmentCases : List<TxCase>
    {
        /// <summary>
        /// Reads the patient's cases and puts each of the patient's procedures in its case (a
        /// procedure of no case, id 0, goes to the default case).
        /// </summary>
        public static TreatmentCases LoadByPatientId(int patientId, IEnumerable<ProcedureContainer> procedures)
        {
            TreatmentCases cases = new TreatmentCases();
            if (patientId == 0)
                return cases;
            foreach (TxCaseRecord record in TxCaseRecord.LoadByPatientId(patientId))
                cases.Add(new TxCase(record) { TreamentCases = cases });
            foreach (ProcedureContainer procedure in procedures)
            {
                foreach (TxCase txCase in cases)
                {
                    if (procedure.TxCaseId == txCase.CaseId || (procedure.TxCaseId == 0 && txCase.IsDefaultCase))
                    {
                        txCase.Procedures.Add(procedure);
                        break;
                    }
                }
            }
            return cases;
        }

        /// <summary>The case with this id; null where the patient has none.</summary>
        public TxCase GetCase(int caseId)
        {
            return Find(c => c.CaseId == caseId);
        }

        /// <summary>
        /// The descriptions of the patient's other cases, comma-separated; with includeDefault the
        /// default case is listed too.
        /// </summary>
        public string GetAlternateCaseString(TxCase currentCase, bool includeDefault)
        {
            StringBuilder text = new StringBuilder();
            foreach (TxCase txCase in this)
            {
                if (currentCase != null && txCase.CaseId == currentCase.CaseId)
                    continue;
                if (txCase.IsDefaultCase && !includeDefault)
                    continue;
                if (text.Length > 0)
                    text.Append(", ");
                text.Append(txCase.Description);
            }
            return text.ToString();
        }
    }
}
