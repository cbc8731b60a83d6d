/*
 * Lists the current transactions that follow patients moved between two families, and each
 * family's balance before and after the move. The caller hands over the original and modified
 * member lists and the definitions through SetUnitOfWork, which must happen before the view's load
 * event. On load, a patient in a family's modified list but not in that family's original list
 * counts as moved in. Each moved group is matched against the ledger of the family it left. Every
 * matching record becomes a TransactionDto in one shared list and adds to a running moved amount,
 * and the two moved amounts are then swapped between the families' balances for display.
 */
using Rallato.Common.Progress;
using FamilyEdit.Data;
using FamilyEdit.DTO;
using FamilyEdit.Interfaces;
using FamilyEdit.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace FamilyEdit.Presenters
{
    internal class CurrentTransactionsCtlPresenter : ICurrentTransactionsPresenter
    {
        //form variables

        private IEnumerable<IPatientInfoDao> _Family1InfoList;
        private IEnumerable<IPatientInfoDao> _Family2InfoList;
        private List<IPatientTileEllenia> _Family1Mod;
        private List<IPatientTileEllenia> _Family2Mod;
        private List<IFullDefDto> _DefinitionsDto;
        private readonly ICurrentTransactionsCtl CurTransCtl;

        /// <summary>
        /// Rows from both SetFamilyInfo calls are appended here and the whole list is handed to the
        /// view; it is created once in the constructor, so each load adds to the rows already
        /// present.
        /// </summary>
        private List<ITransactionDto> MovedPatientsCurrentTransactionsList;

        public CurrentTransactionsCtlPresenter(ICurrentTransactionsCtl ctl)
        {
            CurTransCtl = ctl;
            CurTransCtl.CurrTransCtlFormLoadEvent += OnLoadCurrentTransactionCtl;

            MovedPatientsCurrentTransactionsList = new List<ITransactionDto>();
        }

        public void SetUnitOfWork(IEnumerable<IPatientInfoDao> Family1InfoList,
            IEnumerable<IPatientInfoDao> Family2InfoList,
            List<IPatientTileEllenia> Family1Mod,
            List<IPatientTileEllenia> Family2Mod,
            List<IFullDefDto> DefinitionsDto)
        {
            _Family1InfoList = Family1InfoList;
            _Family2InfoList = Family2InfoList;
            _Family1Mod = Family1Mod;
            _Family2Mod = Family2Mod;
            _DefinitionsDto = DefinitionsDto;
        }
        private void OnLoadCurrentTransactionCtl(object sender, EventArgs e)
        {
            SetFormSplitFamilyState();
        }

        private void SetFormSplitFamilyState()
        {
            // These four totals are filled by reference in SetFamilyInfo; family 2's pair stays
            // zero if its branch below is skipped.
            decimal F1ModFamBalBeforeSplit = .00m;
            decimal F1ModFamBalSplitAmt = .0m;
            decimal F2OrigFamBalBeforeMerge = .00m;
            decimal F2ModFamBalSplitAmt = .0m;

            // A patient counts as moved into family 2 when its Patid is in the modified family 2
            // list but matches no PatId in the original family 2 list; the next line does the same
            // for family 1.
            var Family2MovedPatients = _Family2Mod.Where(p => _Family2InfoList.All(p2 => p2.PatId != p.Patid));
            var Family1MovedPatients = _Family1Mod.Where(p => _Family1InfoList.All(p2 => p2.PatId != p.Patid));

            // First throws if the original family 1 list has no head of household; the ledger is
            // loaded by that member's GuarId.
            var Family1HofH = _Family1InfoList.First(pat => pat.IsHofH);
            IFamilyBalance Family1OrigBalanceInfo = new FamilyEdit.Data.FamilyBalance();
            Family1OrigBalanceInfo.LoadFamilyBalance(Family1HofH.GuarId);

            // Patients moving into family 2 came from family 1, so their transactions are found in
            // family 1's ledger; those rows are tagged "Family 1" and their sum goes to
            // F1ModFamBalSplitAmt.
            SetFamilyInfo(Family2MovedPatients, Family1OrigBalanceInfo, ref MovedPatientsCurrentTransactionsList, ref F1ModFamBalBeforeSplit, ref F1ModFamBalSplitAmt,"Family 1");
            // With an empty original family 2 list, family 2's before balance and moved amount
            // stay at zero.
            if (_Family2InfoList.Count() > 0)
            {
                var Family2HofH = _Family2InfoList.First(pat => pat.IsHofH);
                IFamilyBalance Family2OrigBalanceInfo = new FamilyEdit.Data.FamilyBalance();
                Family2OrigBalanceInfo.LoadFamilyBalance(Family2HofH.GuarId);

                SetFamilyInfo(Family1MovedPatients, Family2OrigBalanceInfo, ref MovedPatientsCurrentTransactionsList, ref F2OrigFamBalBeforeMerge, ref F2ModFamBalSplitAmt,"Family 2");
            }
            NumberFormatInfo nfi = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            CurTransCtl.F1TotCurTransLblText = F1ModFamBalSplitAmt.ToString("N", nfi);
            CurTransCtl.F2TotCurTransLblText = F2ModFamBalSplitAmt.ToString("N", nfi);

            CurTransCtl.F1BalBeforeCurTransMovedLblText = F1ModFamBalBeforeSplit.ToString("N", nfi);
            // Each family loses what its patients take out and gains what arrives, e.g. F1 before
            // 500, out 120, in 30 gives 410, and F2 before 200 gives 200 - 30 + 120 = 290.
            CurTransCtl.F1BalAfterCurTransMovedLblText = (F1ModFamBalBeforeSplit - F1ModFamBalSplitAmt + F2ModFamBalSplitAmt).ToString("N", nfi);

            CurTransCtl.F2BalBeforeCurTransMovedLblText = F2OrigFamBalBeforeMerge.ToString("N", nfi);
            CurTransCtl.F2BalAfterCurTransMovedLblText = (F2OrigFamBalBeforeMerge - F2ModFamBalSplitAmt + F1ModFamBalSplitAmt).ToString("N", nfi);

            CurTransCtl.MovedPatientsCurrentTransactionsList = MovedPatientsCurrentTransactionsList;
        }

        /// <summary>
        /// Computes the family's before balance, then scans the whole ledger once per moved
        /// patient. Because of the continue statements, each record yields at most one row per
        /// patient, and each added row also adds its amount to MovedPatBalance.
        /// </summary>
        private void SetFamilyInfo(IEnumerable<IPatientTileEllenia> MovedPatientTiles, IFamilyBalance FamilyBalanceInfo, ref List<ITransactionDto> MovedPatTransCur, ref decimal OrgFamilyBalance, ref decimal MovedPatBalance, string family)
        {
            // The before balance is the non-history total plus the history total of the same
            // ledger.
            OrgFamilyBalance = GetFamilyCurrentBalance(FamilyBalanceInfo.AllFamilyLedgerItems);
            OrgFamilyBalance += GetFamilyHistoryBalance(FamilyBalanceInfo.AllFamilyLedgerItems);

            foreach (var ellenia in MovedPatientTiles)
            {
                TransactionDto transactionDto;
                foreach (IProcLogRecFamEdit rec in FamilyBalanceInfo.AllFamilyLedgerItems)
                {
                    // A fresh DTO is made for each record; it is only stored if one of the
                    // branches below adds it.
                    transactionDto = new TransactionDto();
                    // Completed, non-history procedures of this patient.
                    if (ellenia.Patid.Equals(rec.PatId) && rec.ChartStatus.Equals(EChartStatus.Completed) && rec.History.Equals(false))
                    {
                        MovedPatBalance = SetCompletedProcedures(MovedPatTransCur, MovedPatBalance, family, ellenia, transactionDto, rec);
                        continue;
                    }

                    if (rec.ChartStatus.Equals(EChartStatus.Financial))
                    {
                        // Financial insurance records of this patient with no procedure code.
                        if (ellenia.Patid.Equals(rec.PatId) && rec.ProcCodeId.Equals(0) && rec.ProcLogClass.Equals(EProcLogClass.Insurance) && !(rec.History.Equals(true)))
                        {
                            MovedPatBalance = SetInsurancePayments(MovedPatTransCur, MovedPatBalance, family, ellenia, transactionDto, rec);
                            continue;
                        }                            
                    }

                    if (rec.ChartStatus.Equals(EChartStatus.Financial))
                    {
                        if (ellenia.Patid.Equals(rec.ProcCodeId) && !(rec.History.Equals(true)))
                        {
                            MovedPatBalance = SetPaymentsAndAdjustments(MovedPatTransCur, MovedPatBalance, family, ellenia, transactionDto, rec);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// The record's ProcLogOrder is looked up as Defid among Payment or Adjustment definitions,
        /// depending on its class, with a fallback text when no definition matches.
        /// </summary>
        private decimal SetPaymentsAndAdjustments(List<ITransactionDto> MovedPatTransCur, decimal MovedPatBalance, string family, IPatientTileEllenia ellenia, TransactionDto transactionDto, IProcLogRecFamEdit rec)
        {
            if (rec.ProcLogClass.Equals(EProcLogClass.Payment))
            {
                transactionDto.Description = _DefinitionsDto
                                               .FirstOrDefault(def => def.Deftype.Equals((int)Rallato.Common.EDefTypes.Payment) && def.Defid.Equals((int)rec.ProcLogOrder))
                                               ?.Descript 
                                               ?? "Unknown Payment Type";
                transactionDto.Code = "Pay";
            }
            else
            {
                transactionDto.Description = _DefinitionsDto
                                               .FirstOrDefault(def => def.Deftype.Equals((int)Rallato.Common.EDefTypes.Adjustment) && def.Defid.Equals((int)rec.ProcLogOrder))
                                               ?.Descript 
                                               ?? "Unknown Adjustment Type";
                transactionDto.Code = "Adj";
            }
            transactionDto.Date = rec.Date;
            // The middle initial is included only when not blank, e.g. "Ann B Lee" rather than
            // "Ann Lee".
            transactionDto.Name = !String.IsNullOrWhiteSpace(ellenia.MI) ? ellenia.FirstName + " " + ellenia.MI + " " + ellenia.LastName : ellenia.FirstName + " " + ellenia.LastName;
            transactionDto.Amount = rec.Amount.ToString("N");
            transactionDto.Prov = rec.ProviderId;
            transactionDto.Family = family;

            MovedPatTransCur.Add(transactionDto);
            // Amounts are added as stored, so their signs carry into the moved total.
            MovedPatBalance += rec.Amount;
            return MovedPatBalance;
        }

        /// <summary>
        /// Builds the same row shape as the other helpers, with fixed description "Insurance
        /// Payment" and code "Ins".
        /// </summary>
        private static decimal SetInsurancePayments(List<ITransactionDto> MovedPatTransCur, decimal MovedPatBalance, string family, IPatientTileEllenia ellenia, TransactionDto transactionDto, IProcLogRecFamEdit rec)
        {
            transactionDto.Description = "Insurance Payment";
            transactionDto.Code = "Ins";
            transactionDto.Date = rec.Date;
            transactionDto.Name = !String.IsNullOrWhiteSpace(ellenia.MI) ? ellenia.FirstName + " " + ellenia.MI + " " + ellenia.LastName : ellenia.FirstName + " " + ellenia.LastName;
            transactionDto.Amount = rec.Amount.ToString("N");
            transactionDto.Prov = rec.ProviderId;
            transactionDto.Family = family;

            MovedPatTransCur.Add(transactionDto);
            MovedPatBalance += rec.Amount;
            return MovedPatBalance;
        }

        /// <summary>
        /// Code and description come straight from the ledger record.
        /// </summary>
        private static decimal SetCompletedProcedures(List<ITransactionDto> MovedPatTransCur, decimal MovedPatBalance, string family, IPatientTileEllenia ellenia, TransactionDto transactionDto, IProcLogRecFamEdit rec)
        {
            transactionDto.Date = rec.Date;
            transactionDto.Name = !String.IsNullOrWhiteSpace(ellenia.MI) ? ellenia.FirstName + " " + ellenia.MI + " " + ellenia.LastName : ellenia.FirstName + " " + ellenia.LastName;
            transactionDto.Code = rec.ADAcode;
            transactionDto.Description = rec.Description;
            transactionDto.Amount = rec.Amount.ToString("N");
            transactionDto.Prov = rec.ProviderId;
            transactionDto.Family = family;

            MovedPatTransCur.Add(transactionDto);
            MovedPatBalance += rec.Amount;
            return MovedPatBalance;
        }

        /// <summary>
        /// Sums non-history records: completed ones always, financial ones only when both class and
        /// order are non-zero, and other statuses never; e.g. completed 100 plus financial -40 with
        /// class and order set gives 60.
        /// </summary>
        public decimal GetFamilyCurrentBalance(List<IProcLogRecFamEdit> AllFamilyLedgerItems)
        {
            decimal balance = .0m;
            foreach (IProcLogRecFamEdit rec in AllFamilyLedgerItems)
            {
                if (rec.History is true) continue;
                if (rec.ChartStatus.Equals(EChartStatus.Financial))
                {
                    if (rec.ProcLogClass == 0 || rec.ProcLogOrder == 0) continue;
                    balance += rec.Amount;
                }
                else if (rec.ChartStatus == EChartStatus.Completed)
                {
                    balance += rec.Amount;
                }
            }
            return balance;
        }

        /// <summary>
        /// Counts a record when History is true and its status is Completed or Financial; other
        /// statuses are left out.
        /// </summary>
        public decimal GetFamilyHistoryBalance(List<IProcLogRecFamEdit> AllFamilyLedgerItems)
        {
            var balance = AllFamilyLedgerItems.Where(rec => rec.ChartStatus.Equals(EChartStatus.Completed) && rec.History.Equals(true) 
            || (rec.ChartStatus.Equals(EChartStatus.Financial) && (!(rec.ProcLogClass.Equals(0) && rec.ProcLogOrder.Equals(0)) && rec.ProcCodeId.Equals(0) && rec.History.Equals(true))) 
            || (rec.ChartStatus.Equals(EChartStatus.Financial) && rec.History.Equals(true)))
                
                .Sum(s => s.Amount);
            return balance;
        }
    }
}
