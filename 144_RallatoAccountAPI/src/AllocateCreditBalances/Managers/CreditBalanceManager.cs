using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Rallato.AccountAPI.Payments.Business.SplitPayment;
using Rallato.Common;
using Rallato.Common.Finance;
using Rallato.Common.Patient;
using Rallato.POAssist;
using Rallato.PORep.Finance;
using Rallato.PORep.FamilyFile;
using AdjustmentRecord = Rallato.PORep.Finance.AdjustmentRecord;
using Rallato.PORep.Misc.SelectPatient;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.AccountAPI.AllocateCreditBalance.Models;
using Rallato.AccountAPI.AllocateCreditBalances.Interfaces;
using Rallato.AccountAPI.AllocateCreditBalances.Models;
using Rallato.AccountAPI.Payments;

namespace Rallato.AccountAPI.AllocateCreditBalances.Managers
{
    /// <summary>
    /// Works out offsetting provider adjustments for one family and saves them; the credit balance
    /// list is rebuilt by each calculation, so callers must re-read it after every call.
    /// </summary>
    public class CreditBalanceManager
    {
        #region private variables
        private SplitPayBusinessLogic _splitLogic;

        private readonly AllocateBalancesSettingsSource _settingsSource;

        /// <summary>
        /// Rows shown to the user, one per patient and provider pair; replaced wholesale by each
        /// calculation method.
        /// </summary>
        private List<IFillListView> _credidBalList;

        /// <summary>Adjs to be un-done, want to ensure presists even if not on list coming from thr AllocateCreditBalImportExport</summary>
        private readonly List<IAdjustmentModel> _deletedAdjustments;

        private FamilyDataManager _familyManager;
        private decimal _totalBalance;
        private decimal _totalGuarEst;

        // MOSOFTWARE-61568 - Checks if autopay is enabled for the current active location to determine if
        // prepay balances should be taken into account when performing the reallocation.
        private readonly bool _autoPrePayEnabled;

        // Prepay provider for the practice
        private readonly string _prePayProviderId = string.Empty;

        #endregion

        public CreditBalanceManager(IPatientsModel patientsModel, IProvidersModel providersModel)
            : this(patientsModel, providersModel, null)
        {
        }

        /// <summary>
        /// deletedAdjustments may be null; it is only read when the list is built for undoing
        /// offset adjustments.
        /// </summary>
        public CreditBalanceManager(IPatientsModel patientsModel, IProvidersModel providersModel, List<IAdjustmentModel> deletedAdjustments)
        {
            _deletedAdjustments = deletedAdjustments;

            // setup the split pay logic to discover the balance allocation
            this.CreateSplitLogicAndCredBalList(patientsModel, providersModel,
                EPaymentAllocationType.Balance);

            // Adjustment type ids are read from this source when adjustments are created, not
            // here.
            _settingsSource = new AllocateBalancesSettingsSource();

            // Decide whether Allocate Credit Balance will try to allocate prepay providers or not
            _autoPrePayEnabled = RallatoSysCache.Practice.IsAutoPrepayAllocationEnabled;
            _prePayProviderId = RallatoSysCache.Practice.DefaultPrepayProviderId;
        }

        /// <summary> Method to return the total balance for a given list of credit balances</summary>
        public void SetBalanceAndGuarEst(List<IPaymentDisplayData> items)
        {
            // Guarantor estimate is computed after the balance and is capped by the stored total
            // balance, so it is capped by the balance computed on the previous line.
            this.GetTotalBalance(items);
            this.GetTotalGuarEst(items);
        }

        /// <summary>Initialize the split payment logic</summary>
        public void CreateSplitLogicAndCredBalList(IPatientsModel patientsModel, IProvidersModel providersModel, EPaymentAllocationType allocationType)
        {
            _familyManager = new FamilyDataManager(patientsModel.Family.PatientId);
            var family = new List<Patient>();
            family.AddRange(patientsModel.Family.FamilyList);
            _splitLogic = new SplitPayBusinessLogic(family);
            // MOSOFTWARE-31075 - Allow auto-allocation to inactive guarantors
            _splitLogic.AutoAllocateToInactiveProvider = true;
            // Splitting a zero payment by priority only fills in current balances and estimates;
            // no amounts are allocated at this stage.
            _splitLogic.InitializeProvPaymentData(allocationType,
                patientsModel.Family.PatientId, patientsModel.Family.GuarantorId, true, 0);
            var itemsForDistribution = _splitLogic.GetPayments();
            var selectedPaymentItems = _splitLogic.GetPayments();
            var totalPayment = 0.0M;
            var paymentSplitMethod = EPaymentSplitMethod.FIFO;
            _splitLogic.SetSplitPayAmounts(paymentSplitMethod, totalPayment, itemsForDistribution, selectedPaymentItems);
            var items = _splitLogic.GetPayments();

            // Initialize the credit balance list and set it on the view.
            if (_credidBalList != null)
                _credidBalList.Clear();
            _credidBalList = new List<IFillListView>();
            CreditBalanceModel model = null;
            foreach (var item in items)
            {
                model = new CreditBalanceModel();
                model.Balance = item.Balance;
                model.GuarEst = item.Estimate;
                model.Adjustment = 0.0M;
                model.NewBalance = model.Balance + model.Adjustment;
                model.NewGuarEst = model.GuarEst + model.Adjustment;
                model.Inactive = providersModel.IsProviderInActive(item.ProviderId);
                model.PatientId = item.PatientId;
                // GetPatRecordByPatId returns null when the patient is not in the loaded family,
                // and the next line would then throw.
                var patRec = _familyManager.GetPatRecordByPatId(item.PatientId);
                model.IsPatientArchived = patRec.PatientStatus == EPatientStatus.Archived;
                model.PatientName = item.PatientDisplayString;
                model.ProviderId = item.ProviderId;
                model.ProvIdString = providersModel.GetProviderDisplayByProviderId(item.ProviderId);
                _credidBalList.Add(model);
            }

            // Undo mode overlays the adjustments being removed onto the rows so they show even if
            // balances changed since they were made.
            if (allocationType == EPaymentAllocationType.UndoOffsetAdjustments)
            {
                this.AddDeletedAdjustments(providersModel);
            }
            _totalBalance = AllocateManager.GetAllocateBalanceValue(_credidBalList);
            _totalGuarEst = AllocateManager.GetAllocateGuarEstValue(_credidBalList);
            // The estimate total never exceeds the balance total, e.g. balance 50 and estimate 80
            // gives 80 capped to 50.
            if (_totalGuarEst > _totalBalance)
            {
                _totalGuarEst = _totalBalance;
            }
        }

        /// <summary>
        /// For undo offset adjustments, we look at the Adjs to be deleted and add them to the list
        /// if do not exist, numbers might change if patient paid a balance as a result of the allocation
        /// </summary>
        /// <param name="providersModel">Providers Model created via ProvidersModel.CreateAndLoad</param>
        private void AddDeletedAdjustments(IProvidersModel providersModel)
        {
            CreditBalanceModel model = null;
            if (_deletedAdjustments != null)
            {
                foreach (var adj in _deletedAdjustments)
                {
                    bool found = false;
                    foreach (var crediBal in _credidBalList)
                    {
                        // A match replaces the row's adjustment rather than adding to it, so
                        // several deleted adjustments for one pair leave only the last amount.
                        if (crediBal.PatientId == adj.PatId &&
                            String.Compare(crediBal.ProviderId, adj.Prov, false, CultureInfo.CurrentCulture) == 0)
                        {
                            found = true;
                            crediBal.Adjustment = adj.Amount;
                            crediBal.NewBalance = crediBal.Balance + crediBal.Adjustment;
                            crediBal.NewGuarEst = crediBal.GuarEst + crediBal.Adjustment;
                        }
                    }
                    // Pairs with no current balance get a zero-balance row so the deleted
                    // adjustment still shows.
                    if (!found)
                    {
                        var pat = new PatientsModel(adj.PatId);
                        model = new CreditBalanceModel();
                        model.Balance = 0.0M;
                        model.GuarEst = 0.0M;
                        model.Adjustment = adj.Amount;
                        model.NewBalance = model.Balance + model.Adjustment;
                        model.NewGuarEst = model.GuarEst + model.Adjustment;
                        model.Inactive = providersModel.IsProviderInActive(adj.Prov);
                        model.PatientId = adj.PatId;
                        var patRec = _familyManager.GetPatRecordByPatId(adj.PatId);
                        model.IsPatientArchived = patRec.PatientStatus == EPatientStatus.Archived;
                        model.PatientName = pat.Family.Name_LFMP_Chart_WithStatusMarks;
                        model.ProviderId = adj.Prov;
                        model.ProvIdString = providersModel.GetProviderDisplayByProviderId(adj.Prov);
                        _credidBalList.Add(model);
                    }
                }
            }
        }

        /// <summary> Method to return the credit balances for the patient </summary>
        /// <returns> A array list of the credit balances for the patient</returns>
        public List<IFillListView> GetCreditBalanceList()
        {
            return _credidBalList;
        }

        /// <summary> Method to return FIFO credit adjustments</summary>
        public List<IFillListView> GetFIFOCreditBalanceList(IProvidersModel providersModel)
        {
            var items = _splitLogic.GetPayments();
            // Total is the smaller of summed credits and summed debits, e.g. +120, +30 and -100
            // give min(150, 100) = 100, the most that can move between providers.
            decimal totalBalanceToAllocate = GetTotalBalance(items);
            decimal totalPrePayBalanceToAllocate = GetPrePayCreditBalance(items, totalBalanceToAllocate);
            // Priority order is used here, so credits are spent on providers in the order the
            // split logic ranks them.
            this.CalculateCreditBalData(EPaymentSplitMethod.FIFO, items, totalPrePayBalanceToAllocate, providersModel);
            return _credidBalList;
        }

        /// <summary> Method to return the total balance for the patient</summary>
        public decimal TotalBalance
        {
            get { return _totalBalance; }
        }

        /// <summary> Method to return the total guar estimate for the patient</summary>
        public decimal TotalGuarEst
        {
            get { return _totalGuarEst; }
        }

        /// <summary>
        /// Same smaller-of-two-sides rule as GetTotalBalance, applied to estimates and then capped
        /// by _totalBalance, which must be set first.
        /// </summary>
        private decimal GetTotalGuarEst(List<IPaymentDisplayData> items)
        {
            decimal totalGuarCreditAmount = 0.0M;
            decimal totalGuarDebitAmount = 0.0M;

            foreach (var item in items)
            {
                if (item.Estimate > 0.0M)
                    totalGuarCreditAmount += item.Estimate;
                else
                    totalGuarDebitAmount += item.Estimate;
            }

            totalGuarDebitAmount = Math.Abs(totalGuarDebitAmount);

            decimal totalGuarEstAmount = totalGuarCreditAmount;
            if (totalGuarDebitAmount < totalGuarCreditAmount)
                totalGuarEstAmount = totalGuarDebitAmount;

            if (totalGuarEstAmount > _totalBalance)
                totalGuarEstAmount = _totalBalance;

            _totalGuarEst = totalGuarEstAmount;
            return totalGuarEstAmount;
        }

        /// <summary>
        /// MOSOFTWARE-61568
        /// This function takes a list of providers and calculates the totalGuarEst
        /// while accounting for guar estimates on prepay providers
        /// If the prepay provider contains a negative estimate that cancels out another positive estimate, add it back in!
        /// </summary>
        /// <param name="items">List of providers to calculate totalGuarEst with.</param>
        /// <param name="totalGuarEst">The calculated positive amount of guar estimate</param>
        /// <returns>the calculated negative amount of guar estimate used to cancel out existing positive estimates</returns>
        private decimal GetTotalGuarEstBalance(List<IPaymentDisplayData> items, decimal totalGuarEst)
        {
            decimal totalGuarEstBalanceCalc = 0.0M;
            decimal totalGuarEstPrePayBalanceCalc = 0.0M;

            foreach (var item in items)
            {
                totalGuarEstBalanceCalc += item.Estimate;
                if (_autoPrePayEnabled && String.Compare(item.ProviderId, _prePayProviderId, false,
                        CultureInfo.CurrentCulture) == 0)
                {
                    totalGuarEstPrePayBalanceCalc += item.Estimate;
                }
            }

            // Handle case where guar estimate positive amount was cancelled out by a negative estimate.
            if (_autoPrePayEnabled && (Math.Abs(totalGuarEstBalanceCalc) + totalGuarEstPrePayBalanceCalc < totalGuarEst))
            {
                totalGuarEstBalanceCalc = totalGuarEst;
            }

            return totalGuarEstBalanceCalc;
        }

        /// <summary> Method to return the total balance</summary>
        private decimal GetTotalBalance(List<IPaymentDisplayData> items)
        {
            decimal totalBalanceCreditAmount = 0.0M;
            decimal totalBalanceDebitAmount = 0.0M;

            foreach (var item in items)
            {
                if (item.Balance > 0.0M)
                    totalBalanceCreditAmount += item.Balance;
                else
                    totalBalanceDebitAmount += item.Balance;
            }

            totalBalanceDebitAmount = Math.Abs(totalBalanceDebitAmount);

            decimal totalGuarEstAmount = totalBalanceCreditAmount;
            if (totalBalanceDebitAmount < totalBalanceCreditAmount)
                totalGuarEstAmount = totalBalanceDebitAmount;

            _totalBalance = totalGuarEstAmount;
            return totalGuarEstAmount;
        }

        /// <summary> Method to return credit guar est adjustments </summary>
        public List<IFillListView> GetGuarEstCreditBalanceList(IProvidersModel providersModel)
        {
            var items = _splitLogic.GetPayments();
            decimal totalGuarEstToAllocate = GetTotalGuarEst(items);

            // MOSOFTWARE-61568 - When prepay providers exists and the overall estimate balance is negative
            // decrease how much guar estimate will be used to allocate from input providers
            decimal totalGuarEstAccountBalanceToAllocate = GetTotalGuarEstBalance(items, totalGuarEstToAllocate);

            // MOSOFTWARE-58420 - If preference is to apply negative estimate balance to prepayment amount
            // reduce the amount of estimate being pulled out of a provider...
            if (OptionsProvider.Default.GetOptionValue(OptionKey.APPLY_NEG_ESTIMATES_TO_PREPAY, false)
                // No need to calculate this unless estimate goes below 0.
                && totalGuarEstAccountBalanceToAllocate < 0.0M)
            {
                totalGuarEstToAllocate += totalGuarEstAccountBalanceToAllocate;
            }

            decimal totalGuarEstPrePayBalanceToAllocate = GetPrePayCreditBalance(items, totalGuarEstToAllocate);
            // Equal distribution spreads the estimate across providers instead of following
            // priority order.
            this.CalculateCreditBalData(EPaymentSplitMethod.Equal, items, totalGuarEstPrePayBalanceToAllocate, providersModel);
            return _credidBalList;
        }

        /// <summary> Method to return priority credit balance adjustments</summary>
        /// <param name="selectedObjectsList">list object containing the selected credit balances</param>
        public List<IFillListView> GetPriorityCreditBalanceList(IList selectedObjectsList)
        {
            // Only the selected rows change, each cleared to zero balance; the returned list is
            // the full list and is not re-totalled.
            foreach (IFillListView model in selectedObjectsList)
            {
                model.Adjustment = -model.Balance;
                model.NewBalance = model.Balance + model.Adjustment;
                model.NewGuarEst = model.GuarEst + model.Adjustment;
            }
            return _credidBalList;
        }

        /// <summary>
        /// MOSOFTWARE-61568
        /// This function adds the balances from prepay providers to an existing list of balances
        /// We should never run into a scenario where we have to pull balances from negative prepay amounts because
        /// a given family will be seen with a negative prepay amount from the list of providers we use for balance
        /// reallocation. We will only take the positive balance from prepay providers to reallocate to other providers.
        /// </summary>
        /// <param name="listedItems">A list of providers we want to add balances from prepay providers.</param>
        /// <param name="totalBalance">The balance of all providers of a family combined without taking Prepay Providers into account.</param>
        /// <returns>A decimal representing our new total balance after adding balances, availability of balances, from prepay providers.</returns>
        private decimal GetPrePayCreditBalance(List<IPaymentDisplayData> listedItems, decimal totalBalance)
        {
            decimal totalPrePayBalanceToAllocate = totalBalance;
            if (_autoPrePayEnabled)
            {
                // Find the actual prepay credit balance (only credits, not charges) that could be added to allocate options, and the availability of those balances
                decimal totalPrePayCreditBalancesToAllocate = 0.0M;
                decimal positivePrepayBalancesToAllocate = 0.0M;
                foreach (var item in listedItems)
                {
                    if (item.Balance < 0.0M)
                    {
                        // Only negative balances, which are credits, are counted; charges never
                        // add to what can be moved.
                        totalPrePayCreditBalancesToAllocate += item.Balance;

                        if (String.Compare(item.ProviderId, _prePayProviderId, false,
                            CultureInfo.CurrentCulture) == 0)
                        {
                            positivePrepayBalancesToAllocate += item.Balance;
                        }
                    }
                }

                totalPrePayCreditBalancesToAllocate = Math.Abs(totalPrePayCreditBalancesToAllocate);
                if (totalPrePayCreditBalancesToAllocate > totalPrePayBalanceToAllocate)
                {
                    // If the only credits that exist are attached to prepay provider, we should not attempt to allocate other providers
                    // with that money, otherwise it will just reallocate the information on those providers exactly as it is right now. :)
                    totalPrePayBalanceToAllocate = totalPrePayCreditBalancesToAllocate;
                    // Both sides hold the same value at this point and the prepay part is zero or
                    // negative, so the test is true exactly when some prepay credit exists, and
                    // the total then falls back to the non-prepay amount.
                    if ((totalPrePayCreditBalancesToAllocate + positivePrepayBalancesToAllocate) < totalPrePayBalanceToAllocate)
                    {
                        // We do not want to screw up the existing balance in case of errors.
                        totalPrePayBalanceToAllocate = totalBalance;
                    }
                }
            }

            return totalPrePayBalanceToAllocate;
        }

        /// <summary>
        /// This function calculates the allocated paying amount for each selected provider
        /// based on the total balance to allocate and passed selected balances
        /// </summary>
        /// <param name="PaymentSplitMethod">Provider sorting method</param>
        /// <param name="selectedItems">List of all providers with credit balances</param>
        /// <param name="totalBalance">total balance of the allocating amount.</param>
        /// <param name="providersModel">The IProvidersModel object with given providers list</param>
        private void CalculateCreditBalData(EPaymentSplitMethod PaymentSplitMethod, List<IPaymentDisplayData> selectedItems, decimal totalBalance, IProvidersModel providersModel)
        {
            var items = _splitLogic.GetPayments();
            // The split amounts must be set before reading per-provider amounts below, since
            // GetProviderAmount reads the result of this call.
            _splitLogic.SetSplitPayAmounts(PaymentSplitMethod, totalBalance, items, selectedItems);
            var calculatedPaymentDisplayData = _splitLogic.GetPayments();

            // Initialize the credit balance list and set it on the view.
            if (_credidBalList != null)
                _credidBalList.Clear();
            _credidBalList = new List<IFillListView>();
            CreditBalanceModel model = null;
            decimal remainingBalance = totalBalance;
            foreach (var item in calculatedPaymentDisplayData)
            {
                model = new CreditBalanceModel();
                model.Balance = item.Balance;
                model.GuarEst = item.Estimate;
                // Default for credit rows: a -40 balance gives +40, which clears the credit.
                model.Adjustment = -model.Balance;
                if (model.Balance >= 0.0M)
                {
                    decimal allocationAmount = _splitLogic.GetProviderAmount(item.ProviderId, item.PatientId);
                    model.Adjustment = -allocationAmount;
                }
                else if (PaymentSplitMethod == EPaymentSplitMethod.Equal)
                {
                    decimal guarEstAdjustment = _splitLogic.GetGuarEstPaymentAdjustment(item.ProviderId, item.PatientId);
                    model.Adjustment = guarEstAdjustment;
                }
                else
                {
                    // Credit rows are cleared in list order until the total runs out, e.g. 100 to
                    // move with credits of 70 and 50 gives +70, then +30.
                    if (model.Adjustment > remainingBalance)
                        model.Adjustment = remainingBalance;
                    remainingBalance -= model.Adjustment;
                }
                model.NewBalance = model.Balance + model.Adjustment;
                model.NewGuarEst = model.GuarEst + model.Adjustment;
                model.Inactive = providersModel.IsProviderInActive(item.ProviderId);
                model.PatientId = item.PatientId;
                var patRec = _familyManager.GetPatRecordByPatId(item.PatientId);
                model.IsPatientArchived = patRec.PatientStatus == EPatientStatus.Archived;
                model.PatientName = item.PatientDisplayString;
                model.ProviderId = item.ProviderId;
                model.ProvIdString = providersModel.GetProviderDisplayByProviderId(item.ProviderId);
                _credidBalList.Add(model);
            }
        }

        /// <summary>
        /// This function is to create all the offsetting adjustments for selected providers
        /// from the calculated allocated list of providers ond resulted allocation amount
        /// </summary>
        /// <param name="listOfAdjustments">list object containing all the selected providers</param>
        /// <param name="adjustmentDate">the date to use for all created adjustments</param>
        /// <returns>if the createtion successed.</returns>
        public bool CreateAdjustments(List<IFillListView> listOfAdjustments, DateTime adjustmentDate)
        {
            bool ret = false;
            try
            {
                _settingsSource.Load();
                short chargeAdjusmentTypeId = (short)_settingsSource.ChargeAdjustmentTypeId;
                short creditAdjustmentTypeId = (short)_settingsSource.CreditAdjustmentTypeId;
                if (chargeAdjusmentTypeId != 0 && creditAdjustmentTypeId != 0)
                    ret = this.CreateTheAdjustments(listOfAdjustments, adjustmentDate);
                else
                    MessageBox.Show("An Adjustment Type is Invalid", "Pelnero Dental Services");
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Pelnero Dental Services");
            }
            return ret;
        }

        /// <summary>
        /// helper function for CreateAdjustments to do the actual work creating adjustments
        /// </summary>
        /// <param name="listOfAdjustments">list object containing all the selected providers</param>
        /// <param name="adjustmentDate">the date to use for all created adjustments</param>
        /// <returns>if the createtion successed.</returns>
        private bool CreateTheAdjustments(List<IFillListView> listOfAdjustments, DateTime adjustmentDate)
        {
            bool ret = false;
            using (Connection conn = Manager.GetNewConnection())
            {
                bool retFromPersistCall = true;
                conn.Open();
                // All adjustments, links and audit lines share one transaction, so a single
                // failure rolls back the whole set.
                conn.BeginTransaction();
                int linkId = 0;
                foreach (var adjustmentView in listOfAdjustments)
                {
                    // Zero rows are skipped, so a list with no non-zero rows commits an empty
                    // transaction and reports success.
                    if (adjustmentView.Adjustment != 0.0M)
                    {
                        AdjustmentRecord adjRec = new AdjustmentRecord();
                        adjRec.AdjustmentClass = EAdjustmentClass.StandardAdj;
                        adjRec.Amount = adjustmentView.Adjustment;
                        adjRec.CreateDate = conn.GetServerTime().Date;
                        adjRec.Date = adjustmentDate;
                        adjRec.GuarId = _splitLogic.GuarId;
                        // Adjustments post to the guarantor; the patient the money belongs to goes
                        // in PayAdjustPatId.
                        adjRec.PatId = _splitLogic.GuarId;
                        adjRec.PayAdjustPatId = adjustmentView.PatientId;
                        adjRec.IsDorroRix = false;
                        adjRec.OffsettingAdjustment = true;
                        // Positive amounts use the charge type and negative amounts the credit
                        // type.
                        if (adjRec.Amount > 0.0M)
                            adjRec.DefinitionId = (sbyte)_settingsSource.ChargeAdjustmentTypeId;
                        else
                            adjRec.DefinitionId = (sbyte)_settingsSource.CreditAdjustmentTypeId;
                        adjRec.PayAdjustPatId = adjustmentView.PatientId;
                        adjRec.ProviderId = adjustmentView.ProviderId;
                        adjRec.NoteText = "Allocate Credit Balances: provider balance reallocation.";
                        retFromPersistCall = adjRec.Insert(conn);
                        if (retFromPersistCall)
                        {
                            // The first saved adjustment's id is the link id for the whole set, so
                            // undoing any member can find all of them; the first one is linked to
                            // itself.
                            if (linkId == 0)
                            {
                                linkId = adjRec.AdjustmentId;
                            }

                            var entityLinkRecord = new EntityLinkRecord();
                            entityLinkRecord.Entityid = linkId;
                            entityLinkRecord.LinkType = EntityLinkType.OffsettingAdjustments;
                            entityLinkRecord.ItemId = adjRec.AdjustmentId;
                            // The link insert result is not checked, so a failed link does not
                            // roll back the transaction.
                            entityLinkRecord.Insert(conn);

                            // The adjRec Object is actually modified by Insert, we need to take the new DateTime value and use it for the Audit line
                            retFromPersistCall = HandleAuditLog(conn, adjRec);
                        }

                        if (!retFromPersistCall)
                            break;
                    }
                }
                if (retFromPersistCall)
                {
                    conn.Commit();
                    ret = true;
                }
                else
                {
                    conn.Rollback();
                }
                conn.Close();
            }
            return ret;
        }

        /// <summary>
        /// Add an Audit log back date Line when the date of transaction is being altered
        /// </summary>
        public bool HandleAuditLog(IConnection con, AdjustmentRecord adjRecord)
        {
            bool retVal = true;
            int transDateResult = DateTime.Compare(adjRecord.CreateDate, adjRecord.Date);
            if (transDateResult != 0)
            {
                retVal = adjRecord.CreateAdjustmentAuditLine(con);
            }
            return retVal;
        }
    }
}
