/*
 * Splits one payment amount across a guarantor's providers, per patient or per family depending on
 * the allocation type. Initialize loads completed procedures and financial records. It folds them
 * into ProviderInfo totals per provider and patient, a sorted charge list and a credit list, and
 * prunes zero-balance entries. GeneratePayments turns the entries into display rows. Split flags
 * which entries may take money, runs the percent, equal, FIFO or guarantor-estimate method, gives
 * any remainder to the default payment provider and copies the amounts onto the rows. Every step
 * shares the instance lists, so Initialize comes first and CleanMemory or Dispose comes last.
 */
using Rallato.AccountAPI.Payments.DataSources;
using Rallato.AccountAPI.Payments.Standard_and_Split.Business.SplitPayment;
using Rallato.Common.Finance;
using Rallato.Common.Progress;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.POAssist;
using Rallato.POAssist.Account;
using Rallato.PORep.Misc;
using Rallato.PORep.Production;
using InsEstimator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallato.AccountAPI.Payments.Business.SplitPayment
{
    /// <summary>
    /// Implements ISplitPaymentLogic through explicit interface members that forward to the public
    /// methods below, so callers holding the concrete type can run the same steps directly.
    /// </summary>
    public class SplitPayBusinessLogic: ISplitPaymentLogic, IDisposable
    {
        /// <summary>
        /// Patients taking part in the operation. AddToPatientList and FillPaymentsList skip any
        /// ledger patient not found here, and CleanMemory and Dispose drop the reference.
        /// </summary>
        private IEnumerable<ITransactionPatient> _patients;
        /// <summary>
        /// One entry per provider and patient (per provider and guarantor for family-account
        /// allocation), only for patients inside the allocation. These entries carry the Include
        /// flag and the PaymentAmount that every split method writes.
        /// </summary>
        internal List<ProviderInfo> _providerInfo;
        /// <summary>
        /// Same totals as _providerInfo but built from every patient's ledger lines, so
        /// GetProviderBalances reports whole-account balances even when the split is limited to one
        /// patient.
        /// </summary>
        internal List<ProviderInfo> _providerBalanceInfo;
        /// <summary>
        /// Completed procedure records, fetched by the first LoadProcedures call and reused by
        /// every later load on this instance.
        /// </summary>
        private EntityCollection<ProcLogRecord> _completedProcedures;
        /// <summary>
        /// Charges (completed procedures and positive financial lines) of allocation-eligible
        /// patients. FIFO walks them in list order and treats each entry's TempAmount as its
        /// still-unpaid part.
        /// </summary>
        internal List<ProcedureInfo> _procedureInfoArray;
        /// <summary>
        /// Credits (zero or negative financial lines) of allocation-eligible patients, appended by
        /// LoadPayments.
        /// </summary>
        internal List<PaymentAllocCreditBal> _paymentAllocCreditBalVector;
        /// <summary>
        /// Financial ledger records, fetched by the first LoadPayments call and reused afterwards.
        /// </summary>
        private EntityCollection<ProcLogRecord> _payments;
        /// <summary>
        /// Provider that receives any unsplit remainder. It is empty when GetDefaultPaymentProvider
        /// finds none.
        /// </summary>
        private string _defaultPaymentProviderId;
        /// <summary>
        /// True when the default provider id is not blank. It controls the seeding of the default
        /// entry, its protection from pruning, its exclusion in the Equal split and every remainder
        /// step.
        /// </summary>
        private bool _isDefaultPaymentProviderAvailable;
        /// <summary>
        /// Snapshot of the display rows taken by FillTempPayments. isProvInList reads it to decide
        /// which credits take part in guarantor-estimate adjustments.
        /// </summary>
        private List<IPaymentDisplayData> _tempPayments;
        /// <summary>
        /// Every credit from LoadPayments, whatever the patient filter decided. It is cleared on
        /// each load and sorted afterwards, and it is only read through the copies made by
        /// CopyPaymentList.
        /// </summary>
        internal List<PaymentAllocCreditBal> _paymentList = new List<PaymentAllocCreditBal>();
        /// <summary>
        /// Working copies of _paymentList. The guarantor-estimate path reduces them first by
        /// charges and then by the payment, and GetGuarEstPaymentAdjustment reads their
        /// mTempAmount.
        /// </summary>
        internal List<PaymentAllocCreditBal> _paymentGuarEstList = new List<PaymentAllocCreditBal>();

        #region Lifetime

        /// <summary>
        /// The instance holds no ledger data until Initialize or InitializeProvPaymentData runs.
        /// The cached record collections start null so that the first load fetches them.
        /// </summary>
        public SplitPayBusinessLogic(IEnumerable<ITransactionPatient> patients)
        {
            _patients = patients;

            this._providerInfo = new List<ProviderInfo>();
            this._providerBalanceInfo = new List<ProviderInfo>();
            this._procedureInfoArray = new List<ProcedureInfo>();
            this._paymentAllocCreditBalVector = new List<PaymentAllocCreditBal>();

            this.OriginalPatId = 0;
            this.GuarId = 0;
            this.OriginalPayRecId = 0;
            this.PaymentAllocationType = default(EPaymentAllocationType);
            this._completedProcedures = null;
            this._payments = null;
            this._defaultPaymentProviderId = string.Empty;
        }

        /// <summary>
        /// Forwards to AutoAllocateToInactiveProvider, which SetSplitPayAmounts reads to decide
        /// whether inactive providers may receive money.
        /// </summary>
        bool ISplitPaymentLogic.IsAutoAllocateToInactiveProviderEnabled
        {
            get { return AutoAllocateToInactiveProvider; }
            set { AutoAllocateToInactiveProvider = value; }
        }
        /// <summary>
        /// These three report values set by LoadLedgerEntries. LastUsedPatientId is the guarantor
        /// id when the load was given patient id zero.
        /// </summary>
        int ISplitPaymentLogic.GuarantorId => this.GuarId;
        int ISplitPaymentLogic.LastUsedPatientId => this.OriginalPatId;
        int ISplitPaymentLogic.LastUsedPaymentId => this.OriginalPayRecId;

        public int OriginalPatId { private set; get; }
        public int GuarId { private set; get; }
        public int OriginalPayRecId { private set; get; }
        public EPaymentAllocationType PaymentAllocationType { private set; get; }
        public bool AutoAllocateToInactiveProvider { get; set; }

        /// <summary>
        /// After this, any call that looks up a patient fails inside FirstOrDefault on the null
        /// collection. That includes GetPayments, a guarantor-estimate split and a new load, so
        /// this belongs after the last such call.
        /// </summary>
        public void CleanMemory()
        {
            _patients = null;
        }

        /// <summary>
        /// Always passes bInitialCall as true, so callers using the interface always get
        /// zero-balance pruning.
        /// </summary>
        bool ISplitPaymentLogic.Initialize(EPaymentAllocationType allocationType, int patientId, int guarantorId, int paymentId)
        {
            return this.InitializeProvPaymentData(allocationType, patientId, guarantorId, true, paymentId);
        }

        /// <summary>
        /// Loads the ledger, prunes zero-balance entries when bInitialCall is set, then sorts the
        /// charges. Returns true on success. Any exception is written to the console and rethrown
        /// with its original stack.
        /// </summary>
        public bool InitializeProvPaymentData(EPaymentAllocationType allocationType, int originalPatId,
            int guarId, bool bInitialCall, int OriginalPayRecId)
        {
            try
            {
                this.PaymentAllocationType = allocationType;
                this.LoadLedgerEntries(guarId, allocationType, originalPatId, OriginalPayRecId);
                if (bInitialCall)
                {
                    // Skipped when bInitialCall is false, so a load made that way keeps
                    // zero-balance entries and their charges.
                    this.DeleteZeroBalanceProvidersAndTheirProcs();
                }
                // FIFO and GetProceduresOnSameDate group only adjacent entries with equal dates,
                // so this sort must follow every load before any split runs.
                this.ProcInfoSortDate();
                return true;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Each call builds a fresh list of new row objects from the current _providerInfo.
        /// </summary>
        IEnumerable<IPaymentDisplayData> ISplitPaymentLogic.GeneratePayments()
        {
            return this.GetPayments();
        }

        IEnumerable<IProviderBalanceData> ISplitPaymentLogic.GenerateProviderBalances(IEnumerable<IPaymentDisplayData> payments)
        {
            return this.GetProviderBalances(payments);
        }
        #endregion

        #region GetProviderBalances
        /// <summary>
        /// Sorts _providerInfo as a side effect through FillPaymentsList. That changes the entry
        /// order FIFO and the remainder step later walk.
        /// </summary>
        public List<IPaymentDisplayData> GetPayments()
        {
            List<IPaymentDisplayData> splitPaymentList = new List<IPaymentDisplayData>();
            this.FillPaymentsList(ref splitPaymentList);
            return splitPaymentList;
        }

        /// <summary>
        /// Builds one ProviderBalance per provider across all patients, first from the stored
        /// Balance and PaymentAmount in _providerBalanceInfo, then from the amounts on the given
        /// rows. Providers are matched with SplitPaymentHelper.CompareProviders and not by patient,
        /// so two patients seeing the same provider share one result.
        /// </summary>
        public List<IProviderBalanceData> GetProviderBalances(IEnumerable<IPaymentDisplayData> splitPayList)
        {
            List<ProviderBalance> provBalances = new List<ProviderBalance>();

            foreach (ProviderInfo provInfo in _providerBalanceInfo)
            {
                this.AddProviderBalance(provBalances, provInfo);
            }

            // Rows are applied after all stored entries. A paid provider that already has a stored
            // entry is therefore updated rather than added again as a zero-balance one.
            foreach (IPaymentDisplayData iPayData in splitPayList)
            {
                this.AddProvBalanceIfNotFound(provBalances, iPayData);
            }

            return provBalances.ToList<IProviderBalanceData>();
        }

        /// <summary>
        /// Returns the PaymentAmount of the last entry matching both the provider (case-sensitive
        /// string.Compare) and the patient, or zero when nothing matches. For family-account
        /// allocation the patient key is the guarantor id.
        /// </summary>
        public decimal GetProviderAmount(string provId, int patientId)
        {
            decimal amt = new decimal();
            foreach (ProviderInfo provInfo in this._providerInfo)
            {
                if (string.Compare(provInfo.ProviderId, provId) == 0 && provInfo.PatientId == patientId)
                {
                    amt = provInfo.PaymentAmount;
                }
            }
            return amt;
        }

        /// <summary>
        /// Providers that are paid but have no balance entry start at zero balance. Their new
        /// balance is zero minus the payment amount, just as matched providers subtract the
        /// payment.
        /// </summary>
        private void AddProvBalanceIfNotFound(List<ProviderBalance> provBalances, IPaymentDisplayData iPayData)
        {
            bool provFound = false;
            // Only the first matching provider is updated. NewBalance is recomputed from
            // AccountBalance and PaymentTotal alone. Example: AccountBalance 150 with row amounts
            // 40 and then 20 gives PaymentTotal 60 and NewBalance 90.
            foreach (ProviderBalance prov in provBalances)
            {
                if (SplitPaymentHelper.CompareProviders(prov.ProviderId, iPayData.ProviderId) == 0)
                {
                    provFound = true;
                    prov.PaymentTotal += iPayData.Amount;
                    prov.NewBalance = prov.AccountBalance - prov.PaymentTotal;
                    break;
                }
            }

            if (provFound == false)
            {
                ProviderBalance ppPayList = new ProviderBalance();
                ppPayList.ProviderId = iPayData.ProviderId;
                ppPayList.AccountBalance = decimal.Zero;
                ppPayList.NewBalance -= iPayData.Amount;
                ppPayList.PaymentTotal = iPayData.Amount;
                ppPayList.IsInactive = iPayData.IsProviderInactive;
                provBalances.Add(ppPayList);
            }
        }

        /// <summary>
        /// Merges one ProviderInfo into the per-provider totals. For a repeated provider, the
        /// amount already taken off (AccountBalance minus NewBalance) is kept while the new Balance
        /// is added. Example: Balance 100 with PaymentAmount 30 gives 100 and 70. A second entry
        /// with Balance 50 and PaymentAmount 20 gives a difference of 30, AccountBalance 150 and
        /// NewBalance 150 - 20 - 30 = 100.
        /// </summary>
        private void AddProviderBalance(List<ProviderBalance> provBalances, ProviderInfo provInfo)
        {
            bool provFound = false;

            foreach (ProviderBalance prov in provBalances)
            {
                if (SplitPaymentHelper.CompareProviders(prov.ProviderId, provInfo.ProviderId) == 0)
                {
                    provFound = true;
                    decimal provDifference = prov.AccountBalance - prov.NewBalance;
                    prov.AccountBalance += provInfo.Balance;
                    prov.NewBalance = prov.AccountBalance - provInfo.PaymentAmount - provDifference;
                    break;
                }
            }

            if (provFound == false)
            {
                ProviderBalance ppPayList = new ProviderBalance
                {
                    IsInactive = provInfo.IsInactive,
                    ProviderId = provInfo.ProviderId,
                    AccountBalance = provInfo.Balance,
                    NewBalance = (provInfo.Balance - provInfo.PaymentAmount)
                };

                provBalances.Add(ppPayList);
            }
        }

        /// <summary>
        /// Builds a row from a ProviderInfo. The row's estimate is the entry's GuarEstimate and its
        /// Balance is the entry's Balance.
        /// </summary>
        internal IPaymentDisplayData CreateNewPaymentDisplayData(ProviderInfo provider, ITransactionPatient patient)
        {
            ProviderDisplayData prov = new ProviderDisplayData(provider.ProviderId, provider.IsInactive);
            PatientDisplayData pat = PatientDisplayData.FromPatient(patient);
            return CreateNewPaymentDisplayData(prov, pat, provider.Balance, provider.GuarEstimate);
        }

        /// <summary>
        /// Passes zero as the third SplitPmtData argument. SetSplitPayAmounts later writes Amount
        /// on the rows it can match to an entry.
        /// </summary>
        public IPaymentDisplayData CreateNewPaymentDisplayData(IProviderDisplayData provider, IPatientDisplayData patient, decimal balance, decimal estimate)
        {
            return new SplitPmtData(patient.ID, patient.GuarantorId, 0, provider.ID, estimate)
                       {
                           PatientName = patient.FullName,
                           PatientDisplayString = patient.DisplayName,
                           IsPatientArchived = patient.IsArchived,
                           IsPatientGuarantor = patient.IsGuarantor,
                           IsProviderInactive = provider.IsInactive,
                           Balance = balance
                       };
        }
        #endregion

        #region Loading ledger entries of procedures and payments
        /// <summary>
        /// Rebuilds the provider and charge lists for one guarantor. A zero paymentPatID falls back
        /// to the guarantor id, and that value becomes OriginalPatId. When a default payment
        /// provider exists, it is seeded with zero totals in both lists before any ledger line, so
        /// it has an entry even without charges.
        /// </summary>
        public void LoadLedgerEntries(int guarId, EPaymentAllocationType allocationType, int paymentPatID, int originalPayRecId)
        {
            // One connection serves the default-provider lookup and both record queries, and it is
            // disposed when loading ends.
            using (var con = Persist.Core.Manager.GetNewConnection())
            {
                con.Open();

                // These three are emptied before anything is added. _paymentList is emptied inside
                // LoadPayments.
                this._providerInfo.Clear();
                this._providerBalanceInfo.Clear();
                this._procedureInfoArray.Clear();

                this.GuarId = guarId;
                if (paymentPatID == 0)
                {
                    paymentPatID = guarId;
                }

                this.OriginalPayRecId = originalPayRecId;
                this.OriginalPatId = paymentPatID;
                this._defaultPaymentProviderId = GetDefaultPaymentProvider(allocationType, paymentPatID, con);
                this._isDefaultPaymentProviderAvailable = !string.IsNullOrWhiteSpace(this._defaultPaymentProviderId);
                if (this._isDefaultPaymentProviderAvailable)
                {
                    // AddToPatientList only adds when OriginalPatId is among the supplied
                    // patients, so this seed is silently skipped otherwise.
                    this.AddToPatientList(this.OriginalPatId, this._defaultPaymentProviderId, decimal.Zero, decimal.Zero,
                        decimal.Zero, false, allocationType, this._providerInfo);
                    this.AddToPatientList(this.OriginalPatId, this._defaultPaymentProviderId, decimal.Zero, decimal.Zero,
                        decimal.Zero, false, allocationType, this._providerBalanceInfo);
                }

                // Procedures come before payments, so completed-work charges precede financial
                // charges in _procedureInfoArray until ProcInfoSortDate reorders it.
                LoadProcedures(guarId, allocationType, paymentPatID, con);
                LoadPayments(guarId, allocationType, paymentPatID, originalPayRecId, con);
            }
        }

        /// <summary>
        /// Adds each completed procedure as a charge and into the provider totals. For a
        /// BySpecificPatient allocation, lines of other patients still count in
        /// _providerBalanceInfo but not in _providerInfo or the charge list.
        /// </summary>
        private void LoadProcedures(int guarId, EPaymentAllocationType allocationType, int paymentPatID, Connection con)
        {
            if (this._completedProcedures == null)
            {
                this._completedProcedures = ProcLogRecord.ByChartStatusAndGuarIdNoZero(EChartStatus.Completed, guarId, con);
            }

            // An EstimateHelper is built only when at least one procedure is dated within the last
            // two years. Only those procedures ask for an estimate below, so estHelper is never
            // used while null.
            var twoYearsAgo = DateTime.Today.AddYears(-2);
            var estHelper = this._completedProcedures.Count(x => x.Date > twoYearsAgo) > 0
                ? new EstimateHelper(guarId, 0, GuesEnums.GuestimateOptions.DontCalculateTreatmentPlan, con, null)
                : null;

            foreach (ProcLogRecord procData in this._completedProcedures)
            {
                int patientId = procData.PatId;
                bool isPatientInAllocationsList = true;
                if ((allocationType == EPaymentAllocationType.BySpecificPatient) && (paymentPatID != patientId))
                {
                    isPatientInAllocationsList = false;
                }

                ProcedureInfo PInfo = new ProcedureInfo();
                PInfo.ProcedureDate = procData.Date;
                PInfo.ProviderId = procData.ProviderId;
                PInfo.Amount = procData.Amount;
                PInfo.PatientId = patientId;

                if (isPatientInAllocationsList)
                {
                    this._procedureInfoArray.Add(PInfo);
                }

                // The guarantor's share is the fee minus the total insurance estimate for
                // procedures newer than two years, while older procedures count in full. Example:
                // fee 200 with estimate 150 adds 200 to completed work and 50 to GuarEstimate.
                decimal mProcAmount = procData.Amount;
                if (procData.Date > twoYearsAgo)
                {
                    var procedureInsuranceEstimateData = estHelper.GetProcedureEstData(procData.ProcedureId);
                    decimal mInsEst = procedureInsuranceEstimateData.TotalInsEst;
                    mProcAmount -= mInsEst;
                }

                if (isPatientInAllocationsList)
                {
                    this.AddToPatientList(patientId, procData.ProviderId, procData.Amount, decimal.Zero, mProcAmount, false, allocationType, this._providerInfo);
                }
                this.AddToPatientList(patientId, procData.ProviderId, procData.Amount, decimal.Zero, mProcAmount, false, allocationType, this._providerBalanceInfo);
            }
        }

        /// <summary>
        /// Sorts financial records into charges (positive amounts) and credits (zero or negative
        /// amounts), each counted for the patient resolved below.
        /// </summary>
        private void LoadPayments(int guarId, EPaymentAllocationType allocationType, int paymentPatID, int originalPayRecId, Connection con)
        {
            int lastProc = 0;
            if (this._payments == null)
            {
                this._payments = ProcLogRecord.ByChartStatusAndGuarIdNoZero(EChartStatus.Financial, guarId, con);
            }
            this._paymentList.Clear();

            foreach (ProcLogRecord procData in this._payments)
            {
                bool bIsPatientinAllocationsList = true;
                // The owning patient is chosen in steps. Pay_Adj_PatientID is the default, and
                // Payment-class records use PatId. Zero falls back to the guarantor, and an
                // Adjustment with a nonzero ProcCodeId takes that value instead, overriding both.
                int PatId = procData.Pay_Adj_PatientID;
                if (procData.ProcLogClass == EProcLogClass.Payment)
                {
                    PatId = procData.PatId;
                }
                if (PatId == 0)
                {
                    PatId = procData.GuarId;
                }
                if ((procData.ProcLogClass == EProcLogClass.Adjustment) && (procData.ProcCodeId != 0))
                {
                    PatId = procData.ProcCodeId;
                }

                // For BySpecificPatient, payments must belong to the paying patient. Other records
                // are excluded when they name another patient, or when they name none and the
                // paying patient is not the guarantor.
                if (allocationType == EPaymentAllocationType.BySpecificPatient)
                {
                    if (procData.ProcLogClass == EProcLogClass.Payment)
                    {
                        if (PatId != paymentPatID)
                        {
                            bIsPatientinAllocationsList = false;
                        }
                    }
                    else if (procData.Pay_Adj_PatientID != 0 && procData.Pay_Adj_PatientID != paymentPatID)
                    {
                        bIsPatientinAllocationsList = false;
                    }
                    else if (procData.Pay_Adj_PatientID == 0 && paymentPatID != procData.GuarId)
                    {
                        bIsPatientinAllocationsList = false;
                    }
                }

                // The record whose ProcedureId equals originalPayRecId is left out of every list
                // and total.
                if (procData.ProcedureId != originalPayRecId)
                {
                    if ((procData.ProcLogClass != EProcLogClass.Procedure) || (procData.ProcLogOrder != lastProc))
                    {
                        decimal adjAmount = new decimal();
                        // Positive amounts act as charges. They join the charge list and
                        // PaymentsTotal, and only the listed classes also add to GuarEstimate,
                        // because for other classes adjAmount stays zero.
                        if (procData.Amount > 0)
                        {
                            ProcedureInfo PInfo = new ProcedureInfo();
                            PInfo.ProcedureDate = procData.Date;
                            PInfo.ProviderId = procData.ProviderId;
                            PInfo.Amount = procData.Amount;
                            PInfo.PatientId = PatId;
                            if (bIsPatientinAllocationsList)
                            {
                                this._procedureInfoArray.Add(PInfo);
                            }

                            if (procData.ProcLogClass == EProcLogClass.Procedure ||
                                procData.ProcLogClass == EProcLogClass.Insurance ||
                                procData.ProcLogClass == EProcLogClass.QuickEntry ||
                                procData.ProcLogClass == EProcLogClass.QuickEntryIns ||
                                procData.ProcLogClass == EProcLogClass.Preauthor)
                            {
                                adjAmount = procData.Amount;
                            }

                            if (bIsPatientinAllocationsList)
                            {
                                this.AddToPatientList(PatId, procData.ProviderId, decimal.Zero, procData.Amount, adjAmount, false, allocationType, this._providerInfo);
                            }
                            this.AddToPatientList(PatId, procData.ProviderId, decimal.Zero, procData.Amount, adjAmount, false, allocationType, this._providerBalanceInfo);
                        }
                        else
                        {
                            // Zero or negative amounts are credits. With bIsPayment set,
                            // AddToPatientList adds the credit to both PaymentsTotal and
                            // GuarEstimate, which lowers the estimate.
                            bool bIsPayment = true;
                            PaymentAllocCreditBal pac = new PaymentAllocCreditBal();
                            pac.dDate = procData.Date;
                            pac.szProv = procData.ProviderId;
                            pac.mAmount = procData.Amount;
                            pac.PatientId = PatId;
                            if (bIsPatientinAllocationsList)
                            {
                                this._paymentAllocCreditBalVector.Add(pac);
                                this.AddToPatientList(PatId, procData.ProviderId, decimal.Zero, procData.Amount, decimal.Zero, bIsPayment, allocationType, this._providerInfo);
                            }
                            this.AddToPatientList(PatId, procData.ProviderId, decimal.Zero, procData.Amount, decimal.Zero, bIsPayment, allocationType, this._providerBalanceInfo);
                            // Added whatever the patient filter decided, so guarantor-estimate
                            // adjustments see every credit on the account.
                            this._paymentList.Add(pac);
                        }
                    }
                }
            }

            // Sorted with the PaymentAllocCreditBal comparer.
            // FillProviderGuarEstAdjustmentAmmounts groups only adjacent equal dates, so it
            // depends on this order.
            this._paymentList.Sort();
        }

        /// <summary>
        /// Removes entries with zero Balance and zero GuarEstimate, together with that patient's
        /// charges for the provider (provider matched ignoring case). The default provider's entry
        /// is kept, except in ByMultiPatient for patients other than OriginalPatId. Without a
        /// default provider nothing is protected. Looping over a copy lets the body remove from
        /// _providerInfo.
        /// </summary>
        private void DeleteZeroBalanceProvidersAndTheirProcs()
        {
            foreach (ProviderInfo provider in this._providerInfo.ToList())
            {
                // && binds tighter than ||, so this reads: no default provider, or (multi-patient
                // and another patient), or a different provider.
                bool shouldDelete = !this._isDefaultPaymentProviderAvailable ||
                    (this.PaymentAllocationType == EPaymentAllocationType.ByMultiPatient && this.OriginalPatId != provider.PatientId ||
                    !provider.ProviderId.Equals(this._defaultPaymentProviderId, StringComparison.OrdinalIgnoreCase));

                if (shouldDelete && provider.Balance == decimal.Zero &&
                    provider.GuarEstimate == decimal.Zero)
                {
                    //Delete the proc from procedure collection
                    this._procedureInfoArray.RemoveAll(p => p.PatientId == provider.PatientId &&
                                p.ProviderId.Equals(provider.ProviderId, StringComparison.OrdinalIgnoreCase));

                    //Delete the provider info for that patient
                    this._providerInfo.Remove(provider);
                }
            }
        }

        /// <summary>
        /// When auto-prepay allocation is on, its provider is used for every allocation type.
        /// Otherwise BySpecificPatient takes that patient's primary provider and the two
        /// account-wide types take the guarantor's. Any other type gets an empty string, which
        /// LoadLedgerEntries treats as having no default.
        /// </summary>
        private string GetDefaultPaymentProvider(EPaymentAllocationType allocationType, int lPaymentPatID, Connection con)
        {
            string szProvPrePay = string.Empty;
            PrePaymentInfo pp = this.GetAutoPrePaymentInfo(con);
            if (pp.IsEnabled)
            {
                szProvPrePay = pp.PrePaymentProvider.ProviderId;
            }
            else
            {
                switch (allocationType)
                {
                    case EPaymentAllocationType.BySpecificPatient:
                        szProvPrePay = new POAssist.Patient(lPaymentPatID)?.PrimaryProviderId;
                        break;

                    case EPaymentAllocationType.ByAccount:
                    case EPaymentAllocationType.ByMultiPatient:
                        szProvPrePay = new POAssist.Patient(lPaymentPatID)?.Guarantor?.PrimaryProviderId;
                        break;
                    default:
                        szProvPrePay = string.Empty;
                        break;
                }
            }

            return szProvPrePay;
        }

        /// <summary>
        /// Adds one ledger amount into the entry keyed by provider and patient, creating the entry
        /// if needed. For family-account allocation the key uses the guarantor id, so every family
        /// member's lines merge. Patients missing from _patients are dropped. Credits add their
        /// amount to GuarEstimate, and other calls add mGuarEst.
        /// </summary>
        private void AddToPatientList(int a_patId, string szAddProv, decimal mProcTotal, decimal mPaymentTotal, decimal mGuarEst, 
            bool bIsPayment, EPaymentAllocationType allocationType, List<ProviderInfo> providerInfoList)
        {
            var pat = GetPatientRecord(a_patId);
            int patientId = a_patId;
            if (pat != null)
            {
                if (allocationType.IsFamilyAccountAllocation())
                {
                    patientId = pat.GuarantorId;
                }

                bool patExists = false;
                foreach (ProviderInfo pher in providerInfoList)
                {
                    // Provider ids are matched with case-sensitive string.Compare, so ids
                    // differing only in case get separate entries.
                    if (string.Compare(pher.ProviderId, szAddProv) == 0 && patientId == pher.PatientId)
                    {
                        patExists = true;
                        pher.CompletedWorkTotal += mProcTotal;
                        pher.PaymentsTotal += mPaymentTotal;
                        if (bIsPayment)
                        {
                            pher.GuarEstimate += mPaymentTotal;
                        }
                        else
                        {
                            pher.GuarEstimate += mGuarEst;
                        }

                        break;
                    }
                }

                if (!patExists)
                {
                    // The second constructor argument is !toAdd, which is true when the provider
                    // is inactive or not found in the user cache.
                    bool toAdd = this.ProviderIsActive(szAddProv) == true;
                    ProviderInfo newPher = new ProviderInfo(szAddProv, !toAdd, mProcTotal,
                                mPaymentTotal, patientId);
                    if (bIsPayment)
                    {
                        newPher.GuarEstimate += mPaymentTotal;
                    }
                    else
                    {
                        newPher.GuarEstimate += mGuarEst;
                    }

                    providerInfoList.Add(newPher);
                }
            }
        }

        /// <summary>
        /// Returns null, after a console message, when the id is not among the operation's
        /// patients, and callers skip such ids. It throws once _patients has been cleared.
        /// </summary>
        private ITransactionPatient GetPatientRecord(int patId)
        {
            var result = this._patients.FirstOrDefault(p => p.PatientId == patId);
            if (result == null)
                Console.WriteLine("Split payment logic error: attempt to access a patient who not included to the split payment operation.");
            return result;
        }

        /// <summary>
        /// Unknown provider ids report false, the same as inactive ones.
        /// </summary>
        private bool ProviderIsActive(string ProviderId)
        {
            bool b = false;
            Rallato.POAssist.Provider provider = RallatoSysCache.Users.FindById(ProviderId);
            if (provider != null)
            {
                b = !provider.Inactive;
            }

            return b;
        }
        #endregion

        #region Autopayment configuration
        /// <summary>
        /// Builds the prepayment settings from the practice cache and loads the debit and credit
        /// default adjustments through the connection. Allocation is reported as disabled when the
        /// configured prepay provider is not in the user cache, so GetDefaultPaymentProvider never
        /// reads a missing provider.
        /// </summary>
        private PrePaymentInfo GetAutoPrePaymentInfo(Connection connection)
        {
            PrePaymentInfo ppAutoAllocInfo = new PrePaymentInfo();
            ppAutoAllocInfo.IsEnabled = RallatoSysCache.Practice.IsAutoPrepayAllocationEnabled;
            ppAutoAllocInfo.IsItemizeAllocAdjsBillingStmtsEnabled = RallatoSysCache.Practice.PrePayAdjItemizeForBillStmts;
            byte defAdjustmentId = RallatoSysCache.Practice.PrePayAdjDebitID;
            ppAutoAllocInfo.DefaultDebitAdjustment = new DefAdjustmentRecord(defAdjustmentId, connection);
            defAdjustmentId = RallatoSysCache.Practice.PrePayAdjCreditID;
            ppAutoAllocInfo.DefaultCreditAdjustment = new DefAdjustmentRecord(defAdjustmentId, connection);
            string sPrepayProvId = RallatoSysCache.Practice.DefaultPrepayProviderId;
            ppAutoAllocInfo.PrePaymentProvider = RallatoSysCache.Users.FindById(sPrepayProvId);
            if (ppAutoAllocInfo.PrePaymentProvider == null)
            {
                ppAutoAllocInfo.IsEnabled = false;
            }

            return ppAutoAllocInfo;
        }
        #endregion

        #region Configuring a transaction
        /// <summary>
        /// Uses ProcedureInfo's default ordering. InitializeProvPaymentData calls it after every
        /// load.
        /// </summary>
        public void ProcInfoSortDate()
        {
            this._procedureInfoArray.Sort();
        }

        /// <summary>
        /// Uses ProviderInfo's default ordering. The resulting order decides which entry FIFO, the
        /// rounding passes and the remainder step visit first, and which one is last.
        /// </summary>
        private void ProvInfoSortBalance()
        {
            this._providerInfo.Sort();
        }

        /// <summary>
        /// Sorts the entries, then adds one row per entry whose patient is in the operation.
        /// Entries for unknown patients produce no row.
        /// </summary>
        public void FillPaymentsList(ref List<IPaymentDisplayData> splitPaymentList)
        {
            ProvInfoSortBalance();
            foreach (ProviderInfo prov in this._providerInfo)
            {
                ITransactionPatient patientId = GetPatientRecord(prov.PatientId);
                if (patientId != null)
                {
                    IPaymentDisplayData splitPay = CreateNewPaymentDisplayData(prov, patientId);
                    splitPaymentList.Add(splitPay);
                }
            }
        }

        bool ISplitPaymentLogic.Split(EPaymentSplitMethod method, decimal amount, IEnumerable<IPaymentDisplayData> payments, IEnumerable<IPaymentDisplayData> selectedPayments)
        {
            return this.SetSplitPayAmounts(method, amount, payments, selectedPayments);
        }

        /// <summary>
        /// Runs one split. Include is recomputed from scratch: inactive providers are skipped
        /// unless AutoAllocateToInactiveProvider is on, and a non-empty selection keeps only
        /// entries whose patient and provider appear in it. After the method, any unassigned
        /// remainder goes to the default provider. Each row then gets the PaymentAmount of its
        /// matching entry. Always returns true.
        /// </summary>
        public bool SetSplitPayAmounts(EPaymentSplitMethod eMethod, decimal aAmount,
                    IEnumerable<IPaymentDisplayData> splitPaymentList, IEnumerable<IPaymentDisplayData> selectedPayments)
        {
            // Every method receives the amount as returned by SplitPaymentHelper.TruncateDecimal.
            decimal paymentAmount = SplitPaymentHelper.TruncateDecimal(aAmount);

            this._providerInfo.ForEach(p => p.Include = false);
            // The filter reduces to AutoAllocateToInactiveProvider or an active provider.
            foreach (ProviderInfo provider in this._providerInfo.Where(p => this.AutoAllocateToInactiveProvider || (!this.AutoAllocateToInactiveProvider && !p.IsInactive)))
            {
                if (selectedPayments != null && selectedPayments.Any())
                {
                    provider.Include = selectedPayments.Any(patient => patient.PatientId == provider.PatientId &&
                        SplitPaymentHelper.CompareProviders(provider.ProviderId, patient.ProviderId) == 0);
                }
                else
                {
                    provider.Include = true;
                }
            }

            switch (eMethod)
            {
                case EPaymentSplitMethod.Percent:
                    this.SetAmounts_Percent(paymentAmount);
                    break;

                case EPaymentSplitMethod.Equal:
                    this.SetAmounts_Equal(paymentAmount, this._defaultPaymentProviderId);
                    break;

                case EPaymentSplitMethod.FIFO:
                    this.SetAmounts_FIFO(paymentAmount);
                    break;

                case EPaymentSplitMethod.GuarEstimate:
                    this.SetAmounts_GuarEst(paymentAmount);
                    break;

                // An unrecognised method assigns nothing, so entries keep whatever PaymentAmount
                // they held before the remainder step.
                default:
                    break;
            }

            // Runs after every method, so whatever the method left unassigned goes to the default
            // provider when one exists. Without a default provider it stays unassigned.
            this.SetRemainingAmountToDefaultProvider(paymentAmount);

            // Rows with no matching entry keep their previous Amount.
            if (splitPaymentList != null)
            {
                foreach (IPaymentDisplayData splitPay in splitPaymentList)
                {
                    foreach (ProviderInfo Prov in this._providerInfo)
                    {
                        if (Prov.PatientId == splitPay.PatientId &&
                                    SplitPaymentHelper.CompareProviders(Prov.ProviderId, splitPay.ProviderId) == 0)
                        {
                            splitPay.Amount = Prov.PaymentAmount;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Method to set payment remaining amount to DefaultProvider
        /// </summary>
        private decimal SetRemainingAmountToDefaultProvider(decimal paymentAmount)
        {
            // Sums PaymentAmount across all entries, included or not, and gives a positive
            // shortfall to the first default-provider entry. In ByMultiPatient only the paying
            // patient's entry qualifies. Example: a payment of 100 with 85 assigned moves 15 to
            // that entry. The shortfall is returned even if no entry took it, and the result is
            // zero without a default provider.
            decimal remainingPaymentAmount = decimal.Zero;
            if (this._isDefaultPaymentProviderAvailable)
            {
                decimal provTotalPaymentAmt = decimal.Zero;
                foreach (ProviderInfo p in this._providerInfo)
                {
                    provTotalPaymentAmt += p.PaymentAmount;
                }

                remainingPaymentAmount = paymentAmount - provTotalPaymentAmt;
                if (remainingPaymentAmount > decimal.Zero)
                {
                    foreach (ProviderInfo pi in this._providerInfo)
                    {
                        if (this.PaymentAllocationType == EPaymentAllocationType.ByMultiPatient)
                        {
                            if (this.OriginalPatId != pi.PatientId)
                            {
                                continue;
                            }
                        }

                        if (this._defaultPaymentProviderId.Equals(pi.ProviderId, StringComparison.OrdinalIgnoreCase))
                        {
                            pi.PaymentAmount += remainingPaymentAmount;
                            if (pi.PaymentAmount < decimal.Zero)
                            {
                                pi.PaymentAmount = decimal.Zero;
                            }

                            break;
                        }
                    }
                }
            }

            return remainingPaymentAmount;
        }

        /// <summary>
        /// Delegates to SplitByPercent, which receives the whole of _providerInfo.
        /// </summary>
        private void SetAmounts_Percent(decimal GB_mAmount)
        {
            SplitByPercent SPBP = new SplitByPercent();
            SPBP.SetAmounts_Percent(GB_mAmount, this._providerInfo);
        }

        /// <summary>
        /// Guarantor-estimate split. If the positive estimates of included entries fit in the
        /// payment, each gets its full estimate and the rest goes through FIFO in estimate mode.
        /// Example: 100 with estimates 30 and 50 pays those two and sends 20 to FIFO. Otherwise a
        /// lone included entry gets the smaller of payment and estimate, or of payment and balance
        /// when its estimate is not positive. Several entries share the payment through FIFO. Every
        /// path ends with the credit adjustments.
        /// </summary>
        private void SetAmounts_GuarEst(decimal paymentAmount)
        {
            decimal dProvTotalEst = decimal.Zero;
            int numberProviders = 0;
            dProvTotalEst = decimal.Zero;
            numberProviders = 0;

            foreach (ProviderInfo p in this._providerInfo)
            {
                p.PaymentAmount = decimal.Zero;
                if (p.Include)
                {
                    numberProviders++;
                    if (p.GuarEstimate > decimal.Zero)
                    {
                        dProvTotalEst += (p.GuarEstimate);
                    }
                }
            }

            if (dProvTotalEst <= paymentAmount)
            {
                decimal AmttoBeDistributed = paymentAmount;
                foreach (ProviderInfo p in this._providerInfo)
                {
                    if (p.Include && p.GuarEstimate > decimal.Zero)
                    {
                        p.PaymentAmount = p.GuarEstimate;
                        AmttoBeDistributed -= p.GuarEstimate;
                    }
                }

                this.FIFO(AmttoBeDistributed, true, paymentAmount);
                this.SetAdjustmentsGuarEst(paymentAmount);

                return;
            }

            // numberProviders counts every included entry, not only those with a positive
            // estimate.
            if (numberProviders == 1)
            {
                foreach (ProviderInfo p in this._providerInfo)
                {
                    if (p.Include)
                    {
                        if (p.GuarEstimate <= decimal.Zero)
                        {
                            if (p.Balance > decimal.Zero)
                            {
                                if (paymentAmount > p.Balance)
                                {
                                    p.PaymentAmount = p.Balance;
                                }
                                else
                                {
                                    p.PaymentAmount = paymentAmount;
                                }
                            }
                        }
                        else
                        {
                            if (paymentAmount > p.GuarEstimate)
                            {
                                p.PaymentAmount = p.GuarEstimate;
                            }
                            else
                            {
                                p.PaymentAmount = paymentAmount;
                            }
                        }

                        break;
                    }
                }

                this.SetAdjustmentsGuarEst(paymentAmount);
                return;
            }
            else
            {
                this.FIFO(paymentAmount, true, paymentAmount);
                this.SetAdjustmentsGuarEst(paymentAmount);
            }
        }

        /// <summary>
        /// Floors to whole cents, so 33.339 becomes 33.33. A negative value moves away from zero,
        /// so -1.005 becomes -1.01.
        /// </summary>
        private decimal RoundDownToCents(decimal amount)
        {
            return (Math.Floor(amount * 100) / 100);
        }

        /// <summary>
        /// Rebuilds the working credits, lets each charge use up credits of its provider in the
        /// current _procedureInfoArray order, then spreads the payment over the credit that
        /// remains.
        /// </summary>
        private void SetAdjustmentsGuarEst(decimal guarEstAmount)
        {
            this.CopyPaymentList();
            foreach (ProcedureInfo pProc in this._procedureInfoArray)
            {
                this.UpdatePaymentListWithProcedure(pProc.Amount, pProc.ProviderId, pProc.PatientId);
            }

            this.FillProviderGuarEstAdjustmentAmmounts(guarEstAmount);
        }

        /// <summary>
        /// Groups credits by consecutive equal dates, keeping only the paying patient's credits in
        /// BySpecificPatient. Each group gets the part of the payment that earlier groups did not
        /// take, and the last group's leftover is discarded.
        /// </summary>
        private void FillProviderGuarEstAdjustmentAmmounts(decimal guarEstAmount)
        {
            decimal unappliedGuarAmount = guarEstAmount;
            // Takes a fresh row snapshot so isProvInList reflects the current entries. This calls
            // GetPayments, which re-sorts _providerInfo.
            this.FillTempPayments();
            DateTime prevPaymentDate = DateTime.MinValue;
            List<PaymentAllocCreditBal> SameDayPayList = new List<PaymentAllocCreditBal>();

            foreach (PaymentAllocCreditBal pac in this._paymentGuarEstList)
            {
                if (pac.PatientId == this.OriginalPatId || this.PaymentAllocationType != EPaymentAllocationType.BySpecificPatient)
                {
                    if (prevPaymentDate == DateTime.MinValue)
                    {
                        prevPaymentDate = pac.dDate;
                    }

                    if (prevPaymentDate < pac.dDate)
                    {
                        unappliedGuarAmount = this.DistributeSingleDayPayments(SameDayPayList, unappliedGuarAmount);
                        SameDayPayList.Clear();
                        prevPaymentDate = pac.dDate;
                    }

                    SameDayPayList.Add(pac);
                }
            }

            this.DistributeSingleDayPayments(SameDayPayList, unappliedGuarAmount);
        }

        private void FillTempPayments()
        {
            this._tempPayments = this.GetPayments();
        }

        /// <summary>
        /// ByAccount accepts every credit. Otherwise a credit takes part only when a snapshot row
        /// has the same provider (case-sensitive) and patient, so nothing qualifies before
        /// FillTempPayments runs.
        /// </summary>
        private bool isProvInList(string provId, int patId)
        {
            bool provInList = false;
            if (this.PaymentAllocationType == EPaymentAllocationType.ByAccount)
            {
                return true;
            }

            if (this._tempPayments != null)
            {
                foreach (IPaymentDisplayData payData in this._tempPayments)
                {
                    if (string.Compare(provId, payData.ProviderId) == 0)
                    {
                        if (payData.PatientId == patId)
                        {
                            provInList = true;
                            break;
                        }
                    }
                }
            }

            return provInList;
        }

        /// <summary>
        /// Spreads amountToAllocate over one day's credits, in proportion to their size when the
        /// credits exceed the amount, and returns what is left. Shares are truncated toward zero to
        /// cents, then one pass hands out leftover cents, one per credit. Example: 10 over credits
        /// -20 and -10 gives 6.66 and 3.33, then one extra cent to the first, leaving 0 to return.
        /// </summary>
        private decimal DistributeSingleDayPayments(List<PaymentAllocCreditBal> sameDayPayments, decimal amountToAllocate)
        {
            decimal distributedAmount = amountToAllocate;
            if (amountToAllocate > 0)
            {
                decimal totalPayments = 0;
                foreach (PaymentAllocCreditBal pac in sameDayPayments)
                {
                    if (this.isProvInList(pac.szProv, pac.PatientId) == true)
                    {
                        totalPayments -= pac.mAmount; //Total payments are negative
                    }
                }

                decimal percentage = 1;
                // Below the total, each credit takes this fraction. Otherwise percentage stays 1
                // and every listed credit is used up in full.
                if (amountToAllocate < totalPayments)
                {
                    percentage = amountToAllocate / totalPayments;
                    if (percentage > 1)
                    {
                        percentage = 1;
                    }
                }

                foreach (PaymentAllocCreditBal pac in sameDayPayments)
                {
                    if (this.isProvInList(pac.szProv, pac.PatientId))
                    {
                        decimal paymentAmount = pac.mAmount * percentage; //mAmount is a negative number
                        // decimal % keeps the dividend's sign, so this truncates toward zero:
                        // -6.666 becomes -6.66.
                        paymentAmount -= (paymentAmount % .01M);
                        // mAmount moves toward zero by the share and mTempAmount grows by it,
                        // while distributedAmount and totalPayments both fall by the same amount.
                        pac.mAmount -= paymentAmount;
                        pac.mTempAmount -= paymentAmount;
                        distributedAmount += paymentAmount;
                        totalPayments += paymentAmount;
                    }
                }

                //Rounding carried
                if (totalPayments > 0 && distributedAmount > decimal.Zero)
                {
                    // A single pass, so each listed credit gets at most one extra cent while both
                    // money and credit remain.
                    foreach (PaymentAllocCreditBal pac in sameDayPayments)
                    {
                        if (this.isProvInList(pac.szProv, pac.PatientId))
                        {
                            if ((totalPayments > 0) && (distributedAmount > 0))
                            {
                                pac.mAmount += .01M;
                                pac.mTempAmount += .01M;
                                totalPayments -= .01M;
                                distributedAmount -= .01M;
                            }
                        }
                    }
                }
            }

            return distributedAmount;
        }

        /// <summary>
        /// Sums mTempAmount of the working credits for a provider (case-sensitive match), either
        /// for one patient or for all when patId is zero or the type is ByAccount. It is meaningful
        /// only after a guarantor-estimate split has filled _paymentGuarEstList.
        /// </summary>
        public decimal GetGuarEstPaymentAdjustment(string provId, int patId)
        {
            decimal guarEstAdjustment = new decimal();
            foreach (PaymentAllocCreditBal pac in this._paymentGuarEstList)
            {
                if (string.Compare(pac.szProv, provId) == 0)
                {
                    if (patId == 0 || pac.PatientId == patId || this.PaymentAllocationType == EPaymentAllocationType.ByAccount)
                    {
                        guarEstAdjustment += pac.mTempAmount;
                    }
                }
            }

            return guarEstAdjustment;
        }

        /// <summary>
        /// Copies through MakeCopy so the guarantor-estimate work can change and remove credits
        /// without touching _paymentList, and each split starts again from the loaded credits.
        /// </summary>
        private void CopyPaymentList()
        {
            this._paymentGuarEstList.Clear();
            foreach (PaymentAllocCreditBal pac in this._paymentList)
            {
                this._paymentGuarEstList.Add(pac.MakeCopy());
            }
        }

        /// <summary>
        /// Applies one charge to working credits of the same provider (and patient, unless
        /// ByAccount), first match first. When a charge exceeds a credit, that credit is removed
        /// and the surplus is applied again by recursion. Example: credit -50 with a charge of 80
        /// leaves +30, so the credit goes and 30 moves to the next matching credit. A charge with
        /// no matching credit is dropped.
        /// </summary>
        private void UpdatePaymentListWithProcedure(decimal amount, string provId, int patId)
        {
            decimal procAmount = amount;
            bool updateMoreProvs = false;
            foreach (PaymentAllocCreditBal pac in this._paymentGuarEstList)
            {
                if (string.Compare(pac.szProv, provId) == 0)
                {
                    if (pac.PatientId == patId || this.PaymentAllocationType == EPaymentAllocationType.ByAccount)
                    {
                        pac.mAmount += procAmount;
                        procAmount = 0;
                        //check for overpayment
                        if (pac.mAmount > 0)
                        {
                            procAmount = pac.mAmount;
                            // The break right after keeps the enumeration from continuing over the
                            // changed list.
                            this._paymentGuarEstList.Remove(pac);
                            updateMoreProvs = true;
                            break;
                        }
                    }
                }
            }

            if (updateMoreProvs == true)
            {
                this.UpdatePaymentListWithProcedure(procAmount, provId, patId);
            }
        }

        /// <summary>
        /// Equal split among included entries with a positive balance. The default provider's entry
        /// is first excluded when it belongs to OriginalPatId and has no completed work. Entries
        /// are visited by ascending balance, and one whose balance is below the current share is
        /// paid in full while the share is recomputed over the rest. Example: 100 over balances 10,
        /// 50 and 60 gives 10, 45 and 45.
        /// </summary>
        private void SetAmounts_Equal(decimal paymentAmount, string szProvPrePay)
        {
            int provCounter = 0;
            decimal totalPaymentAmount = paymentAmount;
            decimal splitPayment = decimal.Zero;

            if (this._isDefaultPaymentProviderAvailable)
            {
                foreach (ProviderInfo pInfo in this._providerInfo)
                {
                    // Only the first entry carrying the default provider id is examined, whatever
                    // its patient.
                    if (szProvPrePay == pInfo.ProviderId)
                    {
                        if (this.OriginalPatId != pInfo.PatientId || pInfo.CompletedWorkTotal != decimal.Zero)
                            break;
                        else
                            pInfo.Include = false;

                        break;
                    }
                }
            }

            foreach (ProviderInfo p in this._providerInfo)
            {
                p.PaymentAmount = decimal.Zero;
                if (p.Include)
                {
                    if (p.Balance > decimal.Zero)
                    {
                        provCounter++;
                    }
                }
            }

            if (provCounter > 0)
            {
                splitPayment = this.RoundDownToCents(totalPaymentAmount / (decimal)provCounter);
            }

            // A lazy query that the rounding loop enumerates again. Only PaymentAmount changes in
            // between, so it yields the same entries in the same order.
            var sortedProviderInfo = this._providerInfo.Where(provInfo => provInfo.Balance > 0 && provInfo.Include == true).OrderBy(provInfo => provInfo.Balance);
            foreach (ProviderInfo p in sortedProviderInfo)
            {
                provCounter--;
                if (p.Balance < splitPayment)
                {
                    p.PaymentAmount = p.Balance;
                    totalPaymentAmount -= p.Balance;

                    if (provCounter != 0)
                    {
                        splitPayment = this.RoundDownToCents(totalPaymentAmount / (decimal)provCounter);
                    }
                }
                else
                {
                    p.PaymentAmount = splitPayment;
                    totalPaymentAmount -= splitPayment;
                }
            }
            //Rounding carried untill totalPaymentAmount is 0
            if (totalPaymentAmount != decimal.Zero)
            {
                // One pass adds at most a cent to each entry with room left. Example: 100 over
                // balances 50, 60 and 70 gives 33.33 each, and the leftover 0.01 goes to the 50
                // entry.
                foreach (ProviderInfo p in sortedProviderInfo)
                {
                    if (p.Balance > p.PaymentAmount)
                    {
                        p.PaymentAmount += 0.01m;
                        totalPaymentAmount -= 0.01m;
                    }
                    if (totalPaymentAmount == decimal.Zero)
                        break;
                }
            }
        }

        /// <summary>
        /// FIFO by balance. Entries with no positive balance are excluded for the rest of the
        /// split. If the payment covers every balance, each is paid in full and the excess is left
        /// for the default provider. A single entry takes the whole payment, which here is below
        /// its balance. Otherwise the oldest-first walk runs.
        /// </summary>
        private void SetAmounts_FIFO(decimal paymentAmount)
        {
            decimal dProvTotalDue = decimal.Zero;
            int numberProviders = 0;
            dProvTotalDue = decimal.Zero;
            numberProviders = 0;
            foreach (ProviderInfo p in this._providerInfo)
            {
                p.PaymentAmount = decimal.Zero;
                decimal balance = p.Balance;
                if (balance <= decimal.Zero)
                {
                    p.Include = false;
                }

                if (p.Include)
                {
                    if (balance > decimal.Zero)
                    {
                        numberProviders++;
                        dProvTotalDue += (balance);
                    }
                }
            }

            if ((dProvTotalDue <= paymentAmount) && dProvTotalDue > decimal.Zero)
            {
                foreach (ProviderInfo p in this._providerInfo)
                {
                    if (p.Include && (p.Balance > decimal.Zero))
                    {
                        p.PaymentAmount = p.Balance;
                    }
                }

                return;
            }
            else
            {
                if (numberProviders == 1)
                {
                    foreach (ProviderInfo p in this._providerInfo)
                    {
                        if (p.Include && (p.Balance > decimal.Zero))
                        {
                            p.PaymentAmount = paymentAmount;
                            break;
                        }
                    }
                    return;
                }
                else
                {
                    this.FIFO(paymentAmount, false, decimal.Zero);
                }
            }
        }

        /// <summary>
        /// Walks charges in list order, paying each charge's provider up to its cap: GuarEstimate
        /// when useGuarEst is set, Balance otherwise. Charges sharing a date go through
        /// AllocPmtOverSameDate together. The walk stops once the payment is used up and hands any
        /// remainder to FIFO_DistributeExtraMoney, which does nothing outside estimate mode. Always
        /// returns true.
        /// </summary>
        private bool FIFO(decimal paymentAmount, bool useGuarEst, decimal redistributeAmount = 0M)
        {
            decimal mAmtPaid = paymentAmount;
            decimal mAmountTotalPaid = decimal.Zero;

            // Earlier credits first use up each provider's oldest charges, so only the unpaid part
            // of each charge (TempAmount) draws on this payment.
            this.FIFO_ApplyRunningBalance();

            for (int i = 0; i < this._procedureInfoArray.Count; i++)
            {
                decimal mTempEst = new decimal();
                ProcedureInfo tProcInfo = this._procedureInfoArray[i];
                // Counts only adjacent entries, so this relies on charges being sorted by date.
                int iCount = this.GetProceduresOnSameDate(i, tProcInfo.ProcedureDate);
                if (iCount == 1)
                {
                    mAmountTotalPaid = decimal.Zero;
                    // Defaults to the last entry in the list and is replaced by the matching entry
                    // when one is found.
                    ProviderInfo lastProvInfo = (this._providerInfo.Count > 0) ? this._providerInfo[this._providerInfo.Count - 1] : null;
                    foreach (ProviderInfo Prov in this._providerInfo)
                    {
                        if (Prov.Include)
                        {
                            if (this.PaymentAllocationType != EPaymentAllocationType.ByMultiPatient || Prov.PatientId == tProcInfo.PatientId)
                            {
                                if (Prov.ProviderId == tProcInfo.ProviderId)
                                {
                                    // Math.Max with decimal.One - decimal.One floors the estimate
                                    // at zero. A provider already filled to its positive cap is
                                    // skipped, and one with a non-positive cap is set to zero.
                                    mTempEst = Math.Max(Prov.GuarEstimate, decimal.One - decimal.One);
                                    lastProvInfo = Prov; /*Placed here so it only gets the provider that matches, not the last one in the list*/
                                    /*Process the provider if we are here and Balance is > 0 and the Provider we've been handed is this provider*/
                                    if ((useGuarEst && (Prov.PaymentAmount == Prov.GuarEstimate) && Prov.GuarEstimate > 0)
                                        || (!useGuarEst && (Prov.PaymentAmount == Prov.Balance) && Prov.Balance > 0))
                                    {
                                        break;
                                    }
                                    else if ((useGuarEst && (Prov.GuarEstimate <= decimal.Zero)) || (!useGuarEst && (Prov.Balance <= decimal.Zero)))
                                    {
                                        Prov.PaymentAmount = decimal.Zero;
                                        break;
                                    }

                                    //The remainder of payment is less than the procedure.
                                    if (mAmtPaid < tProcInfo.TempAmount)
                                    {
                                        // Remainder smaller than the charge: all of it goes to
                                        // this provider if it fits under the cap, otherwise just
                                        // enough to reach the cap. Example in balance mode:
                                        // balance 100, already paid 60, remaining 20 against a
                                        // charge of 60 gives 80 and leaves nothing.
                                        if (useGuarEst)
                                        {
                                            if ((Prov.PaymentAmount + mAmtPaid) <= Prov.GuarEstimate)
                                            {
                                                Prov.PaymentAmount += mAmtPaid;
                                                mAmtPaid = 0;
                                                break;
                                            }
                                            else
                                            {
                                                decimal mAmt = mTempEst - Prov.PaymentAmount;
                                                mAmtPaid = mAmtPaid - mAmt;
                                                Prov.PaymentAmount += mAmt;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            if ((Prov.PaymentAmount + mAmtPaid) <= Prov.Balance)
                                            {
                                                Prov.PaymentAmount += mAmtPaid;
                                                mAmtPaid = 0;
                                                break;
                                            }
                                            else
                                            {
                                                decimal mAmt = Prov.Balance - Prov.PaymentAmount;
                                                mAmtPaid = mAmtPaid - mAmt;
                                                Prov.PaymentAmount += mAmt;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //This covers the case where we might need to "push" the
                                        //remainder of payment into the remaining balance, or GuarEst.
                                        if (useGuarEst)
                                        {
                                            // Remainder at least as large as the charge: the
                                            // provider gets the whole charge unless that would
                                            // pass its cap, in which case it is filled exactly to
                                            // the cap. Example: balance 100, nothing paid yet,
                                            // charge 60, remaining 80 pays 60 and leaves 20.
                                            if ((Prov.PaymentAmount + tProcInfo.TempAmount) > Prov.GuarEstimate)
                                            {
                                                mAmtPaid = mAmtPaid - (mTempEst - Prov.PaymentAmount);
                                                Prov.PaymentAmount += (mTempEst - Prov.PaymentAmount);
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            if ((Prov.PaymentAmount + tProcInfo.TempAmount) > Prov.Balance)
                                            {
                                                mAmtPaid = mAmtPaid - (Prov.Balance - Prov.PaymentAmount);
                                                Prov.PaymentAmount += (Prov.Balance - Prov.PaymentAmount);
                                                break;
                                            }
                                        }

                                        mAmtPaid = mAmtPaid - tProcInfo.TempAmount;
                                        Prov.PaymentAmount += tProcInfo.TempAmount;
                                        break;
                                    }
                                }
                            }
                        }

                        // Each matched branch breaks first, so this sum covers only the entries
                        // before the match, or all entries when none matched.
                        mAmountTotalPaid += Prov.PaymentAmount;
                    }

                    // Money remains, the earlier entries already hold more than it, and the
                    // matched entry's provider differs from the last entry's. In that case the
                    // leftover tops up the matched entry toward CompletedWorkTotal (balance mode)
                    // or GuarEstimate (estimate mode), never by more than what remains.
                    if (mAmountTotalPaid > mAmtPaid && mAmtPaid > decimal.Zero && lastProvInfo != null && (lastProvInfo.ProviderId != this._providerInfo[this._providerInfo.Count - 1].ProviderId))
                    {
                        if (useGuarEst == false)
                        {
                            if (lastProvInfo.PaymentAmount < lastProvInfo.CompletedWorkTotal)
                            {
                                decimal mTempBal = lastProvInfo.CompletedWorkTotal - lastProvInfo.PaymentAmount;
                                if (mTempBal < 0)
                                {
                                    mTempBal = 0;
                                }

                                if (mTempBal > mAmtPaid)
                                {
                                    mTempBal = mAmtPaid;
                                }
                                lastProvInfo.PaymentAmount += mTempBal;
                                mAmtPaid = mAmtPaid - mTempBal;
                            }
                        }
                        else
                        {
                            if (lastProvInfo.PaymentAmount < lastProvInfo.GuarEstimate)
                            {
                                mTempEst = lastProvInfo.GuarEstimate - lastProvInfo.PaymentAmount;
                                if (mTempEst < 0)
                                {
                                    mTempEst = 0;
                                }

                                if (mTempEst > mAmtPaid)
                                {
                                    mTempEst = mAmtPaid;
                                }
                                lastProvInfo.PaymentAmount += mTempEst;
                                mAmtPaid = mAmtPaid - mTempEst;
                            }
                        }
                    }
                }
                else
                {
                    // A run of same-date charges is handled in one call, and the index then skips
                    // past the rest of the run.
                    mAmtPaid = AllocPmtOverSameDate(i, iCount, mAmtPaid, useGuarEst);
                    i += iCount - 1;
                }

                if (mAmtPaid == decimal.Zero)
                {
                    //No need to continue if paid all.
                    break;
                }
            }

            this.FIFO_DistributeExtraMoney(mAmtPaid, useGuarEst, redistributeAmount);
            return true;
        }

        /// <summary>
        /// Counts the entry at i plus the directly following entries with the same date, so a
        /// result of one means no neighbour shares the date.
        /// </summary>
        private int GetProceduresOnSameDate(int i, DateTime procedureDate)
        {
            ProcedureInfo nextProcedure = null;
            int iCount = 1;    //start
            for (int j = i + 1; j < this._procedureInfoArray.Count; j++)
            {
                nextProcedure = this._procedureInfoArray[j];
                if (procedureDate == nextProcedure.ProcedureDate)
                {
                    iCount++;
                }
                else
                {
                    break;
                }
            }
            return iCount;
        }

        /// <summary>
        /// Resets every TempAmount to the full charge, then lets each included entry's negative
        /// PaymentsTotal consume that provider's charges from the start of the list, for any
        /// patient under family-account allocation. Example: PaymentsTotal -70 against charges 50
        /// and 40 leaves TempAmounts 0 and 20.
        /// </summary>
        private void FIFO_ApplyRunningBalance()
        {
            foreach (ProcedureInfo procedure in this._procedureInfoArray)
            {
                procedure.TempAmount = procedure.Amount;
            }

            foreach (ProviderInfo pInfo in this._providerInfo)
            {
                decimal paymentTotal = pInfo.PaymentsTotal;
                if (paymentTotal < decimal.Zero && pInfo.Include)
                {
                    foreach (ProcedureInfo procedure in this._procedureInfoArray)
                    {
                        if (paymentTotal >= decimal.Zero)
                        {
                            break;
                        }

                        if (this.PaymentAllocationType.IsFamilyAccountAllocation() || pInfo.PatientId == procedure.PatientId)
                        {
                            if (pInfo.ProviderId == procedure.ProviderId)
                            {
                                if ((procedure.TempAmount + paymentTotal) < decimal.Zero)
                                {
                                    paymentTotal = procedure.TempAmount + paymentTotal;
                                    procedure.TempAmount = decimal.Zero;
                                }
                                else
                                {
                                    procedure.TempAmount += paymentTotal;
                                    paymentTotal = decimal.Zero;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Acts only in estimate mode with money left. Entries still under their estimate share it
        /// in proportion to their estimates, unrounded. Example: 20 left, estimates 30 (10 paid)
        /// and 50 (unpaid) gives 7.5 and 12.5. Anything still left goes to the default provider
        /// through SetRemainingAmountToDefaultProvider on the full payment, then to a balance-mode
        /// FIFO.
        /// </summary>
        private void FIFO_DistributeExtraMoney(decimal amountPaid, bool useGuarEstimate, decimal paymentAmount)
        {
            decimal mBalance = decimal.Zero;
            if (useGuarEstimate && amountPaid != decimal.Zero)
            {
                decimal mProvTotalEst = decimal.Zero;
                decimal mProvTotalPaid = decimal.Zero;
                decimal mTotalEst = decimal.Zero;
                foreach (ProviderInfo pInfo in this._providerInfo)
                {
                    if (pInfo.GuarEstimate > decimal.Zero && pInfo.Include)
                    {
                        if (pInfo.PaymentAmount < pInfo.GuarEstimate)
                        {
                            mTotalEst += (pInfo.GuarEstimate);
                        }
                        mProvTotalEst += (pInfo.GuarEstimate);
                    }
                    mProvTotalPaid += pInfo.PaymentAmount;
                }

                // Entered only when the paid total is below the total estimate, which means at
                // least one entry is still under its estimate.
                if (mProvTotalPaid < mProvTotalEst)
                {
                    decimal mAmt = amountPaid;
                    foreach (ProviderInfo pInfo in this._providerInfo)
                    {
                        if ((pInfo.PaymentAmount < +pInfo.GuarEstimate) && pInfo.Include)
                        {
                            mBalance = (pInfo.GuarEstimate * mAmt) / mTotalEst;
                            pInfo.PaymentAmount += mBalance;
                            amountPaid -= mBalance;
                        }
                    }
                }

                if (amountPaid != decimal.Zero)
                {
                    decimal remainingPaymentAmount = decimal.Zero;
                    if (useGuarEstimate && this._isDefaultPaymentProviderAvailable && paymentAmount > decimal.Zero)
                    {
                        remainingPaymentAmount = this.SetRemainingAmountToDefaultProvider(paymentAmount);
                    }

                    // Only what the default provider did not absorb goes to FIFO. That call runs
                    // in balance mode, so it cannot come back into this method.
                    decimal FIFOAmt = amountPaid - remainingPaymentAmount;
                    if (FIFOAmt > decimal.Zero)
                    {
                        this.FIFO(FIFOAmt, false, decimal.Zero);
                    }
                }
            }
        }

        /// <summary>
        /// Splits the remaining payment over iCount same-date charges starting at pProcVectorIndex.
        /// Each charge's unpaid part goes into its provider's bucket, capped at the room left under
        /// that provider's cap. If the payment covers every bucket, all are paid and the rest is
        /// returned. Otherwise each bucket gets a proportional truncated share, leftover cents are
        /// handed out, and what is still unassigned is returned.
        /// </summary>
        private decimal AllocPmtOverSameDate(int pProcVectorIndex, int iCount, decimal mTotalPaid, bool bIsGuarEst)
        {
            int i;
            decimal mTotalOwed = 0,
                totalPaid = 0,
                mPayOff = 0,
                Overbill = 0;

            //First clear out the bucket before we start
            foreach (ProviderInfo Prov in this._providerInfo)
            {
                Prov.SameDateTempBucket = 0;
            }

            //Retrieve the current procedure entry
            ProcedureInfo pProc = this._procedureInfoArray[pProcVectorIndex];
            for (i = 0; i < iCount; i++)
            {
                foreach (ProviderInfo Prov in this._providerInfo)
                {
                    // The first included entry with the same provider (and, in ByMultiPatient, the
                    // same patient) takes the charge. A charge with no such entry adds to no
                    // bucket.
                    if (this.PaymentAllocationType != EPaymentAllocationType.ByMultiPatient || Prov.PatientId == pProc.PatientId)
                    {
                        if (string.Compare(Prov.ProviderId, pProc.ProviderId) == 0)
                        {
                            if (Prov.Include)
                            {
                                Prov.SameDateTempBucket += pProc.TempAmount;
                                break;
                            }
                        }
                    }
                }

                pProcVectorIndex++;
                if (pProcVectorIndex < this._procedureInfoArray.Count)
                {
                    pProc = this._procedureInfoArray[pProcVectorIndex];
                }
            }

            //Determine our total
            foreach (ProviderInfo Prov in this._providerInfo)
            {
                if (Prov.Include)
                {
                    decimal Estimate;
                    if (Prov.GuarEstimate < decimal.Zero)
                    {
                        Estimate = decimal.Zero;
                    }
                    else
                    {
                        Estimate = Prov.GuarEstimate;
                    }
                    //Make sure we don't distribute more than what they owe
                    if (bIsGuarEst)
                    {
                        // Buckets are trimmed to the room left under the cap, and a non-positive
                        // cap empties the bucket. Example: balance 100, already paid 70, bucket 50
                        // becomes 30.
                        if ((Prov.SameDateTempBucket + Prov.PaymentAmount) > Prov.GuarEstimate && Prov.GuarEstimate > decimal.Zero)
                        {
                            Overbill = Overbill + (Prov.SameDateTempBucket - (Estimate - Prov.PaymentAmount));
                            Prov.SameDateTempBucket = Estimate - Prov.PaymentAmount;
                        }
                        else if (Prov.GuarEstimate <= decimal.Zero)
                        {
                            Prov.SameDateTempBucket = decimal.Zero;
                        }
                    }
                    else
                    {
                        if ((Prov.SameDateTempBucket + Prov.PaymentAmount) > Prov.Balance && Prov.Balance > decimal.Zero)
                        {
                            Overbill = Overbill + (Prov.SameDateTempBucket - (Prov.Balance - Prov.PaymentAmount));
                            Prov.SameDateTempBucket = Prov.Balance - Prov.PaymentAmount;
                        }
                        else if (Prov.Balance <= decimal.Zero)
                        {
                            Prov.SameDateTempBucket = decimal.Zero;
                        }
                    }

                    mTotalOwed = mTotalOwed + Prov.SameDateTempBucket;
                }
            }

            //Now, determine whether we have more payment than we owe
            //If so, we can apply everything
            if (mTotalOwed <= mTotalPaid)
            {
                // The payment covers everything owed on this date, so each bucket is paid in full.
                // Example: buckets 30 and 20 with 80 remaining pay both and return 30.
                decimal mTotalApplied = 0;
                foreach (ProviderInfo Prov in this._providerInfo)
                {
                    if (Prov.SameDateTempBucket > decimal.Zero && Prov.Include)
                    {
                        mTotalApplied += Prov.SameDateTempBucket;
                        Prov.PaymentAmount += Prov.SameDateTempBucket;
                    }
                }
                return (mTotalPaid - mTotalApplied);
            }
            else
            {
                //We have to determine a weighted payment for each
                //provider
                foreach (ProviderInfo Prov in this._providerInfo)
                {
                    if (Prov.SameDateTempBucket > decimal.Zero && Prov.Include)
                    {
                        // Proportional share. Example: 100 remaining over buckets 120 and 80 (200
                        // owed) gives 60 and 40.
                        mPayOff = SplitPaymentHelper.TruncateDecimal(Prov.SameDateTempBucket * mTotalPaid / mTotalOwed);
                        Prov.PaymentAmount += mPayOff;
                        totalPaid += mPayOff;
                    }
                }

                decimal mOverBill = mTotalPaid - totalPaid;

                //Now we have to round cents
                decimal mRoundCarry = SplitPaymentHelper.TruncateDecimal(mTotalPaid - totalPaid);
                // Cents left over after truncation go one at a time to entries that start below
                // their bucket, each taking cents while it stays under its balance, until none are
                // left.
                if (mRoundCarry != decimal.Zero)
                {
                    foreach (ProviderInfo Prov in this._providerInfo)
                    {
                        if (Prov.PaymentAmount > decimal.Zero && Prov.SameDateTempBucket > decimal.Zero && Prov.Include)
                        {
                            if (Prov.PaymentAmount < Prov.SameDateTempBucket)
                            {
                                for (decimal balance = Prov.Balance; mRoundCarry > decimal.Zero && (Prov.PaymentAmount < balance); mRoundCarry -= .01M)
                                {
                                    Prov.PaymentAmount += 0.01M;
                                }
                            }
                        }
                    }
                }

                //If I Get an Overbill, I have to add it to the first
                //provider that I find...so, look for it
                if (mOverBill != decimal.Zero)
                {
                    // When truncation left anything, whatever carry remains after the cent pass
                    // goes in one amount to the first such entry below its CompletedWorkTotal, and
                    // the carry is reset to zero.
                    foreach (ProviderInfo Prov in this._providerInfo)
                    {
                        if (Prov.PaymentAmount > decimal.Zero && Prov.SameDateTempBucket > decimal.Zero && Prov.Include)
                        {
                            if (Prov.PaymentAmount < Prov.CompletedWorkTotal)
                            {
                                Prov.PaymentAmount += mRoundCarry;
                                mRoundCarry = decimal.Zero;
                                break;
                            }
                        }
                    }
                }

                //And finally, clear my bucket one more time
                foreach (ProviderInfo Prov in this._providerInfo)
                {
                    Prov.SameDateTempBucket = decimal.Zero;
                }

                // The whole payment was shared out in this branch, so only the carry not placed
                // above is returned.
                return mRoundCarry;
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Cleanup
        /// </summary>
        public void Dispose()
        {
            // Clears and drops the lists. Afterwards _providerInfo and _procedureInfoArray are
            // null, so loading or splitting again on this instance throws.
            if (this._patients != null)
            {
                this._patients = null;
            }

            if (this._providerInfo != null)
            {
                this._providerInfo.Clear();
                this._providerInfo = null;
            }
            if (this._completedProcedures != null)
            {
                this._completedProcedures.Clear();
                this._completedProcedures = null;
            }
            if (this._procedureInfoArray != null)
            {
                this._procedureInfoArray.Clear();
                this._procedureInfoArray = null;
            }
            if (this._paymentAllocCreditBalVector != null)
            {
                this._paymentAllocCreditBalVector.Clear();
                this._paymentAllocCreditBalVector = null;
            }
            if (this._payments != null)
            {
                this._payments.Clear();
                this._payments = null;
            }
        }
        #endregion
    }
}
