/*
 * Loads a guarantor's procedure log records once and sorts them into completed procedures,
 * financial items and all other chart statuses, keeping all of them in one combined list as well.
 * Methods that take a guarId call LoadFamilyBalance first, and it reloads only when the id differs
 * from the cached one. ResetFamily forces the next call to reload. AllFamilyTransactions,
 * AllFamilyLedgerItems and GetInitialBalanceRecord read the cache without loading, so they reflect
 * whichever guarantor was loaded last.
 */
using Rallato.Persist.Common;
using System.Collections.Generic;
using Rallato.Common.Progress;
using Rallato.PORep.Production;

namespace FamilyEdit.Data
{
    public class FamilyBalance : IFamilyBalance
    {
        private readonly List<IProcLogRecFamEdit> _allFamilyTransactions;
        private readonly List<IProcLogRecFamEdit> _completedFamilyProcedures = new List<IProcLogRecFamEdit>();
        private readonly List<IProcLogRecFamEdit> _allFamilyPayments = new List<IProcLogRecFamEdit>();
        private readonly List<IProcLogRecFamEdit> _allFamilyNonLedgerChartStatus = new List<IProcLogRecFamEdit>();
        private IProcLogRecFamEdit _initialBalanceRecord;
        /// <summary>
        /// A value of 0 means nothing is loaded. Because of this, a call with guarId 0 while
        /// nothing is loaded matches the cache and never queries.
        /// </summary>
        private int _currentGuarId;

        public FamilyBalance()
        {
            _allFamilyTransactions = new List<IProcLogRecFamEdit>();
            ResetFamily();
        }

        public void LoadFamilyBalance(int guarId, IConnection con = null)
        {
            if (_currentGuarId != guarId)
            {
                _currentGuarId = guarId;
                _allFamilyTransactions.Clear();
                _completedFamilyProcedures.Clear();
                _allFamilyPayments.Clear();

                List<ProcLogRecord> familyTransactions = ProcLogRecord.ByGuarantorID(guarId, con);
                foreach (ProcLogRecord proc in familyTransactions)
                {
                    ProcLogRecFamEdit familyEditProcLogRecord = new ProcLogRecFamEdit(proc);

                    // Completed goes to procedures, Financial to payments, and any other status to
                    // the non-ledger list; every record also goes into the combined list.
                    if (proc.ChartStatus == EChartStatus.Completed)
                    {
                        _completedFamilyProcedures.Add(familyEditProcLogRecord);
                    }
                    else if (proc.ChartStatus == EChartStatus.Financial)
                    {
                        _allFamilyPayments.Add(familyEditProcLogRecord);
                    }
                    else
                    {
                        _allFamilyNonLedgerChartStatus.Add(familyEditProcLogRecord);
                    }

                    _allFamilyTransactions.Add(familyEditProcLogRecord);
                }
            }
        }

        public IEnumerable<IProcLogRecFamEdit> AllFamilyTransactions
        {
            get
            {
                return _allFamilyTransactions;
            }
        }

        public void ResetFamily()
        {
            _currentGuarId = 0;
        }

        public IEnumerable<IProcLogRecFamEdit> PatientTransactions(int guarId, int patId, IConnection con)
        {
            LoadFamilyBalance(guarId, con);

            // FindAll builds a new list, so the caller gets a filtered copy of the cache rather
            // than the cached list itself.
            return _allFamilyTransactions.FindAll(proc => proc.PatId == patId);
        }

        public List<IProcLogRecFamEdit> CompletedFamilyProcedures(int guarId, IConnection con)
        {
            LoadFamilyBalance(guarId, con);
            // Returns the cached list itself, and AllFamilyPayments does the same, so changes made
            // by a caller alter the cache until the next reload.
            return _completedFamilyProcedures;
        }

        public List<IProcLogRecFamEdit> AllFamilyPayments(int guarId, IConnection con)
        {
            LoadFamilyBalance(guarId, con);
            return _allFamilyPayments;
        }

        
        /// <summary>
        /// Builds a new list on every read, with completed procedures first and then financial
        /// items; records with other chart statuses are left out.
        /// </summary>
        public List<IProcLogRecFamEdit> AllFamilyLedgerItems
        {
            get
            {
                List<IProcLogRecFamEdit> allFamilyLedgerItems = new List<IProcLogRecFamEdit>();
                allFamilyLedgerItems.AddRange(_completedFamilyProcedures);
                allFamilyLedgerItems.AddRange(_allFamilyPayments);
                return allFamilyLedgerItems;
            }
        }

        /// <summary>
        /// Queries on every call and does not touch the cache.
        /// </summary>
        public IProcLogRecFamEdit BalanceForwardRec(int guarId, IConnection con)
        {
            return new ProcLogRecFamEdit(ProcLogRecord.ByBalanceForward(guarId, con));
        }

        /// <summary>
        /// Queries on every call and keeps the wrapped result in _initialBalanceRecord, replacing
        /// any earlier one.
        /// </summary>
        public IProcLogRecFamEdit InitialBalanceRec(int guarId, IConnection con)
        {
            ProcLogRecord initBalRec = ProcLogRecord.ByInitialBalance(guarId, con);
            _initialBalanceRecord = new ProcLogRecFamEdit(initBalRec);
            return _initialBalanceRecord;
        }
        
        
        // this method is a shorter version of InitialBalanceRec() 
        public decimal GetInitialBalanceRecord()
        {
            // Searches only the loaded cache for a BalanceForward Financial record with order 1
            // and returns the first match's amount, or 0 if there is none. Nothing is loaded here,
            // so LoadFamilyBalance must already have run for the intended guarantor.
            decimal amount = 0.00m;
            List<IProcLogRecFamEdit> listOfIBRecords = _allFamilyTransactions.FindAll(proc => proc.ProcLogClass == EProcLogClass.BalanceForward 
                                                                                       && proc.ChartStatus == EChartStatus.Financial 
                                                                                       && proc.ProcLogOrder == 1);
            if (listOfIBRecords != null && listOfIBRecords.Count > 0)
            {
                amount = listOfIBRecords[0].Amount;
            }

            return amount;
        }
    }
}
