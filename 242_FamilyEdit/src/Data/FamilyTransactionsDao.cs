/*
 * Caches a guarantor's completed procedures and financial records and serves them as one family
 * list or filtered for one patient. LoadCompletedFamilyProcedures must run first, because both
 * collections start null and the other methods read them.
 */
namespace FamilyEdit.Data {
    using Rallato.PORep.Production;
    using System.Collections.Generic;
    using Rallato.Common.Progress;
    using Rallato.Persist.Core;

    public class FamilyTransactionsDao:IFamilyTransactionsDao {

        private Rallato.Persist.EntityCollection<ProcLogRecord> _completedFamilyProcedures;
        private Rallato.Persist.EntityCollection<ProcLogRecord> _familyPayments;
        private readonly List<ProcLogRecord> _familyTransactions = new List<ProcLogRecord>();
        private int _currentGuarId;

        public FamilyTransactionsDao() {
            _completedFamilyProcedures = null;
            _familyPayments = null;
        }

        public void LoadCompletedFamilyProcedures(int guarId) {
            // Both loads pass a null connection.
            Connection con = null;
            _completedFamilyProcedures =
                ProcLogRecord.ByChartStatusAndGuarIdNoZero(EChartStatus.Completed, guarId, con);
            LoadFamilyPayments(guarId, con);
        }

        private void LoadFamilyPayments(int guarId, Connection con = null) {
            _familyPayments = ProcLogRecord.ByChartStatusAndGuarIdNoZero(EChartStatus.Financial, guarId, con);
        }

       
        public List<ProcLogRecord> FamilyTransactions(int guarId) {
            // The combined list is built only when guarId differs from the last one requested,
            // with procedures added first and then payments. Every call returns the same list
            // instance.
            if (_currentGuarId != guarId) {
                _currentGuarId = guarId;
                foreach (var prec in (List<ProcLogRecord>)_completedFamilyProcedures) {
                    _familyTransactions.Add(prec);
                }

                foreach (var prec in (List<ProcLogRecord>)_familyPayments) {
                    _familyTransactions.Add(prec);
                }
            }

            return _familyTransactions;
        }

        public List<ProcLogRecord> PatientTransactions(int patId) {
            List<ProcLogRecord> patTrans = new List<ProcLogRecord>();
            // Only the financial records are filtered, not the completed procedures, and each call
            // builds a new list.
            foreach (var prec in (List<ProcLogRecord>)_familyPayments) {
                if (prec.PatId == patId) {
                    patTrans.Add(prec);
                }
            }

            return patTrans;
        }
    }
}
