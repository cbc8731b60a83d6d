/*
 * Shows the balances of two families and of their merged result on a merge view. When the view
 * raises its load event, the presenter takes each family's head of household from the unit of work
 * and loads that member's family ledger. It sums the amounts of the non-history items and writes
 * each total, and their sum, as "N"-formatted label text.
 */
using System;
using System.Linq;
using FamilyEdit.Data;
using FamilyEdit.Interfaces;

namespace FamilyEdit.Presenters
{
    internal class BalancesMergeCtlPresenter : IBalancesMergeCtlPresenter
    {
        private readonly IBalancesMergeCtl BalancesMergeCtl;
        private IFamilyEditUnitOfWork UnitOfWork;

        public BalancesMergeCtlPresenter(IBalancesMergeCtl _BalancesMergeCtl)
        {
            BalancesMergeCtl = _BalancesMergeCtl;
            BalancesMergeCtl.OnFormLoad += BalancesMergeCtl_OnFormLoad;
        }

        /// <summary>
        /// SetUnitOfWork must have run before the view raises this event, since the stored unit of
        /// work is read here.
        /// </summary>
        private void BalancesMergeCtl_OnFormLoad(object sender, EventArgs e)
        {
            SetBalances(UnitOfWork);
        }

        public void SetUnitOfWork(IFamilyEditUnitOfWork _UnitOfWork)
        {
            UnitOfWork = _UnitOfWork;
        }

        private void SetBalances(IFamilyEditUnitOfWork unitofwork)
        {
            decimal family1BalanceTotal = GetFamilyBalance(unitofwork.Family1InfoList.First(pat => pat.IsHofH).PatId);
            decimal family2BalanceTotal = GetFamilyBalance(unitofwork.Family2InfoList.First(pat => pat.IsHofH).PatId);
            BalancesMergeCtl.Family1BalanceLblText = family1BalanceTotal.ToString("N");
            BalancesMergeCtl.Family2BalanceLblText = family2BalanceTotal.ToString("N");

            // The merged figure is the plain sum of both totals, e.g. 150.25 and 49.75 give
            // "200.00".
            BalancesMergeCtl.MergedFamilyLblText = (family1BalanceTotal + family2BalanceTotal).ToString("N");
        }

        private decimal GetFamilyBalance(int guarid)
        {
            IFamilyBalance familyBalGuar1 = new FamilyBalance();
            familyBalGuar1.LoadFamilyBalance(guarid);
            
            // Every non-history ledger item counts, whatever its chart status or class.
            return familyBalGuar1.AllFamilyLedgerItems.Where(proc => proc.History.Equals(false)).Sum(s => s.Amount);
        }
    }
}
