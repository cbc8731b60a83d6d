/*
 * Holds the editable state of one ledger adjustment, either new or loaded by id, and writes it
 * back as one entry or as several split entries. The static factories load or create the entry,
 * choose the allocation type and build the split logic. The constructor then copies the entry's
 * fields into settable properties and keeps the entry itself as the baseline. Callers edit
 * properties and call RedistributeAmounts, which rebuilds or resplits Payments and keeps
 * RemainingAmount in step, then call Save, which validates and picks the split or single-entry
 * write. Changing PatientId or PaymentAllocationType flags Payments for a rebuild on the next
 * redistribution.
 */
using Pelnero.BillingStatements;
using Pelnero.Common.Entities;
using Rallato.AccountAPI.Data;
using Rallato.AccountAPI.Payments.Business.PostAdjustment;
using Rallato.AccountAPI.Payments.Business.SplitPayment;
using Rallato.Common;
using Rallato.Common.Finance;
using Rallato.POAssist;
using Rallato.POAssist.Account;
using Rallato.PORep.Finance;
using Rallato.Persist.Core;
using Brivino.Pos.Entities;
using IAdjustmentType = Rallato.Common.Finance.IAdjustmentType;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallato.AccountAPI.Payments.Business
{
    /// <summary>
    /// Implementation of <see cref="IAdjustmentManager"/> in the context of the Adjust/Finance plugin.
    /// </summary>
    public class AdjustmentManager : IAdjustmentManager
    {
        /// <summary>
        /// Required patient context; its GuarantorId, FamilyList, Name_LFM and Status feed
        /// validation, logging, deletion and refunds.
        /// </summary>
        private readonly ITransactionPatient _patient;
        /// <summary>
        /// Working rows exposed as Payments: in split modes they come from the split logic,
        /// otherwise the list holds only _originalDisplayData.
        /// </summary>
        private readonly List<IPaymentDisplayData> _payments;
        /// <summary>
        /// Baseline entry, compared against by HasChanges and reused as the record written for
        /// existing adjustments; UpdateInitialPaymentEntry and SaveSplitEntries overwrite its
        /// fields before writing, so after Save or ProcessRefund it holds the edited values.
        /// </summary>
        private readonly IPaymentEntry _adjustmentEntryInitial;
        /// <summary>
        /// Single display row used in non-split modes, built from the entry with its amount forced
        /// to zero.
        /// </summary>
        private readonly IPaymentDisplayData _originalDisplayData;
        /// <summary>
        /// ProviderBalances returns an empty sequence when this is null; the split paths call it
        /// directly.
        /// </summary>
        private readonly ISplitPaymentLogic _splitPaymentLogic;
        /// <summary>
        /// Set only through the five-argument constructor; when null, every receipt-based property
        /// returns an empty string or Unknown.
        /// </summary>
        private readonly CreditCardReceipt _creditCardReceipt;
        /// <summary>
        /// Cache filled on the first read of AdjustmentTypes.
        /// </summary>
        private IEnumerable<IAdjustmentType> _adjustmentTypes;
        private IAdjustmentType _adjustmentType;
        /// <summary>
        /// Type resolved from the baseline entry's TypeId the first time AdjustmentType is read for
        /// an existing adjustment.
        /// </summary>
        private IAdjustmentType _initialAdjustmentType;
        private EPaymentAllocationType _paymentAllocationType;
        /// <summary>
        /// Raised by the PatientId and PaymentAllocationType setters only when the value actually
        /// changes, and cleared once RedistributeAmounts has rebuilt the list.
        /// </summary>
        private bool _isRebuildPaymentsListRequired;
        private int _patientId;
        /// <summary>
        /// Serialises the read-modify-write of RemainingAmount in RecalculateRemainingAmount.
        /// </summary>
        private readonly object _lockRemainingAmountObject = new object();

        /// <summary>
        /// Used by ForExistingAdjustment so that receipt-based members can work for card-processed
        /// adjustments; the receipt is stored after the main constructor has run.
        /// </summary>
        internal AdjustmentManager(ITransactionPatient patient, IAdjustmentEntry adjustmentEntry, ISplitPaymentLogic splitPaymentLogic, IAdjustmentManagerDao adjustmentManagerDao, CreditCardReceipt creditCardReceipt)
            : this(patient, adjustmentEntry, splitPaymentLogic, adjustmentManagerDao)
        {
            _creditCardReceipt = creditCardReceipt;
        }

        /// <summary>
        /// Falls back to a new AdjustmentDao when no DAO is supplied.
        /// </summary>
        internal AdjustmentManager(ITransactionPatient patient, IAdjustmentEntry adjustmentEntry, ISplitPaymentLogic splitPaymentLogic)
            : this(patient, adjustmentEntry, splitPaymentLogic, new AdjustmentDao())
        {
        }

        /// <summary>
        /// Throws ArgumentNullException for a null patient or entry; the split logic may be null.
        /// </summary>
        internal AdjustmentManager(ITransactionPatient patient, IAdjustmentEntry adjustmentEntry, ISplitPaymentLogic splitPaymentLogic, IAdjustmentManagerDao adjustmentManagerDao)
        {
            _patient = patient ?? throw new ArgumentNullException(nameof(patient));
            _adjustmentEntryInitial = adjustmentEntry ?? throw new ArgumentNullException(nameof(adjustmentEntry));
            _splitPaymentLogic = splitPaymentLogic;
            _payments = new List<IPaymentDisplayData>();
            // Built before any property is set, so it reflects the entry's own patient and
            // provider; zeroing the amount keeps the non-split row out of the remaining-amount
            // arithmetic.
            _originalDisplayData = SplitPmtData.FromPaymentEntry(adjustmentEntry);
            _originalDisplayData.Amount = decimal.Zero;
            AdjustmentManagerDao = adjustmentManagerDao;

            // An Id of 0 marks a record that has not been saved yet.
            IsExistingPayment = adjustmentEntry.Id != 0;
            Amount = adjustmentEntry.Amount;
            // New entries take the current server date, whatever date the supplied entry carries.
            Date = IsExistingPayment ? adjustmentEntry.Date : ServerTime.Date;
            Note = adjustmentEntry.NoteText;
            ProviderId = adjustmentEntry.ProviderId;
            ClaimId = adjustmentEntry.ClaimId;
            // Goes through the setter, so any nonzero patient id also raises the rebuild flag,
            // because _patientId starts at 0.
            PatientId = patient.PatientId;
            IsHistoryPayment = adjustmentEntry.IsInHistory;
            BankNumber = adjustmentEntry.BankNumber;
            CheckNumber = adjustmentEntry.CheckNumber;

            GuarantorId = _patient.GuarantorId;
            InitialAdjustmentId = _adjustmentEntryInitial.Id;
            InitialAmount = _adjustmentEntryInitial.Amount;

            IsOffsettingAdjustment = adjustmentEntry.IsOffsetting;
            // A LinkedToId of 0 means the entry applies to the whole account. The factories'
            // object initializers run after this constructor and may replace the value.
            PaymentAllocationType = adjustmentEntry.LinkedToId == 0 ? EPaymentAllocationType.ByAccount : EPaymentAllocationType.BySpecificPatient;

            // Payments is still empty here, so a split type yields RemainingAmount equal to Amount
            // and any other type yields zero.
            RecalculateRemainingAmount();
        }

        public event SplitPaymentChanged SplitPaymentChangedEvent;
        public decimal Amount { get; set; }
        public decimal RemainingAmount { get; private set; }
        public DateTime Date { get; set; }
        public string Note { get; set; }
        public bool IsHistoryPayment { get; private set; }
        public bool IsExistingPayment { get; private set; }
        /// <summary>
        /// A nonzero ClaimId is set only through ForNewClaimAdjustment.
        /// </summary>
        public bool IsClaimContext => ClaimId != 0;
        public string ProviderId { get; set; }

        /// <summary>
        /// Changing the patient invalidates the generated split rows, so the setter only flags a
        /// rebuild and leaves the work to RedistributeAmounts.
        /// </summary>
        public int PatientId
        {
            get { return _patientId; }
            set
            {
                if (_patientId != value)
                {
                    _patientId = value;
                    _isRebuildPaymentsListRequired = true;
                }
            }
        }

        public int GuarantorId { get; private set; }
        public int InitialAdjustmentId { get; private set; }
        public decimal InitialAmount { get; private set; }
        public int ClaimId { get; private set; }

        bool IAllocationExtendedElement.IsExistingTransaction => IsExistingPayment;
        int IPaymentAllocationElement.ApplyToSpecificPatient => PatientId;

        public bool HasNote => !string.IsNullOrWhiteSpace(Note);

        /// <summary>
        /// For existing adjustments, the first read looks up the type matching the baseline TypeId
        /// and uses it unless a value was already assigned. If no type matches, the lookup repeats
        /// on every read. New adjustments return null until a type is set.
        /// </summary>
        public IAdjustmentType AdjustmentType
        {
            get
            {
                if (_initialAdjustmentType == null && IsExistingPayment)
                {
                    _initialAdjustmentType = AdjustmentTypes.FirstOrDefault(a => a.Id == _adjustmentEntryInitial.TypeId);
                    _adjustmentType = _adjustmentType ?? _initialAdjustmentType;
                }
                return _adjustmentType;
            }

            set
            {
                _adjustmentType = value;
            }
        }

        /// <summary>
        /// Materialised with ToList so the DAO is queried once per instance.
        /// </summary>
        public IEnumerable<IAdjustmentType> AdjustmentTypes => _adjustmentTypes ?? (_adjustmentTypes = AdjustmentManagerDao.LoadAdjustmentTypes().ToList());

        public EPaymentSplitMethod PaymentSplitMethod { get; set; }

        /// <summary>
        /// Like PatientId, a real change only marks Payments for a rebuild.
        /// </summary>
        public EPaymentAllocationType PaymentAllocationType
        {
            get { return _paymentAllocationType; }
            set
            {
                if (value != _paymentAllocationType)
                {
                    _paymentAllocationType = value;
                    _isRebuildPaymentsListRequired = true;
                }
            }
        }

        public IEnumerable<IPaymentDisplayData> Payments => _payments;

        /// <summary>
        /// Recomputed from the current rows on every read.
        /// </summary>
        public IEnumerable<IProviderBalanceData> ProviderBalances => _splitPaymentLogic?.GenerateProviderBalances(Payments) ?? Enumerable.Empty<IProviderBalanceData>();

        public IEnumerable<ITransactionPatient> FamilyMembers => _patient.FamilyList;

        /// <summary>
        /// Delegates straight to the split logic, so it needs a non-null _splitPaymentLogic.
        /// </summary>
        public bool IsAutoAllocateToInactiveProviderEnabled { get => _splitPaymentLogic.IsAutoAllocateToInactiveProviderEnabled; set => _splitPaymentLogic.IsAutoAllocateToInactiveProviderEnabled = value; }

        public bool HasExistingDorroRixAdjustment => IsExistingPayment && _adjustmentEntryInitial.IsDorroRix;

        /// <summary>
        /// True only for a saved DorroRix adjustment whose receipt was loaded by
        /// ForExistingAdjustment.
        /// </summary>
        public bool HasExistingDorroRixAdjustmentWithReceipt => HasExistingDorroRixAdjustment && (_creditCardReceipt != null);

        /// <summary>
        /// Returns the receipt's order id, or an empty string when there is no receipt.
        /// </summary>
        public string ExistingDorroRixOrderId
        {
            get
            {
                string value = string.Empty;
                if (HasExistingDorroRixAdjustmentWithReceipt && _creditCardReceipt != null)
                {
                    value = _creditCardReceipt.OrderId;
                }

                return value;
            }
        }

        public CreditCardTransactionType ExistingDorroRixTransactionType
        {
            get
            {
                if (HasExistingDorroRixAdjustmentWithReceipt && _creditCardReceipt != null)
                {
                    return _creditCardReceipt.TransactionType;
                }

                return CreditCardTransactionType.Unknown;
            }
        }

        /// <summary>
        /// Builds a masked card label: the card-type abbreviation, twelve asterisks, then the
        /// receipt's last four digits. For example, abbreviation AB with last four 1234 gives
        /// AB************1234. Without a receipt it is empty.
        /// </summary>
        public string CreditCardLastFour
        {
            get
            {
                string value = string.Empty;
                if (HasExistingDorroRixAdjustmentWithReceipt)
                {
                    value = CreditCardCardTypeText + "************" + ExistingDorroRixLastFour;
                }

                return value;
            }
        }

        private string CreditCardCardTypeText
        {
            get
            {
                if (HasExistingDorroRixAdjustmentWithReceipt)
                {
                    return CreditCardTypeUtility.GetAbbreviation(_creditCardReceipt.CardType);
                }

                return string.Empty;
            }
        }

        private string ExistingDorroRixLastFour
        {
            get
            {
                if (HasExistingDorroRixAdjustmentWithReceipt)
                {
                    return _creditCardReceipt.LastFour;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Set by the factories and checked by Save before any refund handling.
        /// </summary>
        public bool IsCareCreditFeatureAvailable { get; private set; }

        public bool IsDorroRixReprintEnabled { get; private set; }

        public string BankNumber { get; set; }

        public string CheckNumber { get; set; }
        
        /// <summary>
        /// When set, CanSaveAfterCareCreditProcessRefund skips the external refund call.
        /// </summary>
        public bool IsManuallyPostRefundOptionSet { get; set; }

        public IAdjustmentManagerDao AdjustmentManagerDao { get; private set; }

        public bool IsOffsettingAdjustment { get; private set; }

        /// <summary>
        /// Id of the feature-specific adjustment type, loaded by the factories from the DAO.
        /// </summary>
        public int CareCreditAdjustmentTypeId { get; private set; }

        /// <summary>
        /// Gets and builds <see cref="AdjustmentManager"/> instance used for editing an existing adjustment.
        /// </summary>
        /// <param name="adjustmentId">The id of existing adjustment.</param>
        /// <returns>The newly created instance of <see cref="AdjustmentManager"/>.</returns>
        public static AdjustmentManager ForExistingAdjustment(int adjustmentId)
        {
            // The same DAO instance is passed to the manager, so later type and provider lookups
            // use it too.
            AdjustmentDao dao = new AdjustmentDao();
            var adjustmentEntry = dao.LoadAdjustment(adjustmentId);

            CreditCardReceipt receipt = null;
            // A receipt is looked up only for a nonzero id whose entry is flagged DorroRix;
            // otherwise the receipt stays null.
            if (adjustmentId != 0 && adjustmentEntry.IsDorroRix)
            {
                receipt = dao.LoadCreditCardReceipt(adjustmentId);
            }

            var features = new DefaultPaymentOptionsManager();
            // The patient context is the linked patient when one is set, else the guarantor, so
            // the family list and validation follow the entry's allocation.
            var patient = new Patient(adjustmentEntry.LinkedToId != 0 ? adjustmentEntry.LinkedToId : adjustmentEntry.GuarantorId);
            // Auto-allocation to inactive providers stays on unless the payment options disable
            // it.
            var logic = new SplitPayBusinessLogic(patient.FamilyList) { AutoAllocateToInactiveProvider = !features.IsAutoAllocateToInactiveProviderDisabled };

            // Initializer values are assigned after the constructor's RecalculateRemainingAmount
            // has already run.
            return new AdjustmentManager(patient, adjustmentEntry, logic, dao, receipt)
            {
                PaymentSplitMethod = features.PaymentSplitMethod,
                IsCareCreditFeatureAvailable = CareCredit.CareCreditHelper.IsCareCreditFeatureAvailable() && CareCredit.CareCreditHelper.IsMidInDatabase(),
                CareCreditAdjustmentTypeId = dao.GetCareCreditAdjustmentType(true)
            };
        }

        /// <summary>
        /// Gets and builds <see cref="AdjustmentManager"/> instance used for creating a new adjustment.
        /// </summary>
        /// <param name="patient">The patient which affects charges.</param>
        /// <param name="isChargeAdjustment">The value indicating if the adjustment is positive.</param>
        /// <param name="isFamilyView">The value indicating if the Family checkbox is checked.</param>
        /// <returns>The newly created instance of <see cref="AdjustmentManager"/>.</returns>
        public static AdjustmentManager ForNewAdjustment(Patient patient, bool isChargeAdjustment, bool isFamilyView)
        {
            if (patient == null)
            {
                throw new ArgumentNullException(nameof(patient));
            }

            AdjustmentDao dao = new AdjustmentDao();

            // Id stays at its default of 0, so the constructor treats the record as new. It is
            // billed to the guarantor with the patient's primary provider.
            AdjustmentsRecord adjustmentEntry = new AdjustmentsRecord
            {
                PatientId = patient.GuarantorId,
                GuarantorId = patient.GuarantorId,
                ProviderId = patient.PrimaryProviderId,
                Date = ServerTime.Date
            };

            var features = new DefaultPaymentOptionsManager();
            var logic = new SplitPayBusinessLogic(patient.FamilyList) { AutoAllocateToInactiveProvider = !features.IsAutoAllocateToInactiveProviderDisabled };

            // For example, a charge adjustment outside family view with a non-family allocation
            // setting keeps BySpecificPatient; the same charge in family view becomes ByAccount.
            EPaymentAllocationType allocationType = EPaymentAllocationType.BySpecificPatient;

            if (!isChargeAdjustment)
            {
                // Credit adjustments must respect Allocation Type settings
                allocationType = features.AllocationType;
            }
            else if (isFamilyView || features.AllocationType.IsFamilyAccountAllocation())
            {
                // Charge adjustments use Family allocation in Family View mode or when Family allocationType feature is ON
                allocationType = EPaymentAllocationType.ByAccount;
            }

            return new AdjustmentManager(
                patient: patient,
                adjustmentEntry: adjustmentEntry,
                splitPaymentLogic: logic,
                adjustmentManagerDao: dao)
            {
                PaymentAllocationType = allocationType,
                PaymentSplitMethod = features.PaymentSplitMethod,
                IsCareCreditFeatureAvailable = CareCredit.CareCreditHelper.IsCareCreditFeatureAvailable() && CareCredit.CareCreditHelper.IsMidInDatabase(),
                CareCreditAdjustmentTypeId = dao.GetCareCreditAdjustmentType(true)
            };
        }

        /// <summary>
        /// Gets and builds <see cref="AdjustmentManager"/> instance used for creating a new adjustment in the context of the claim specified.
        /// </summary>
        /// <param name="patient">The patient which affects charges.</param>
        /// <param name="claimId">The id of the <see cref="Rallato.Common.Claims.ClaimHeader"/>.</param>
        /// <param name="isChargeAdjustment">The value indicating if the adjustment is positive.</param>
        /// <returns>The newly created instance of <see cref="AdjustmentManager"/>.</returns>
        public static AdjustmentManager ForNewClaimAdjustment(Patient patient, int claimId, bool isChargeAdjustment)
        {
            // Claim adjustments never start in family view, so any ByAccount result here comes
            // only from the allocation setting.
            AdjustmentManager adjustmentManager = ForNewAdjustment(patient, isChargeAdjustment, false);
            adjustmentManager.ClaimId = claimId;
            // Any split-type setting is narrowed to ByMultiPatient; everything else is tied to the
            // specific patient.
            adjustmentManager.PaymentAllocationType = adjustmentManager.PaymentAllocationType.IsSplitType() ?  EPaymentAllocationType.ByMultiPatient : EPaymentAllocationType.BySpecificPatient;
            return adjustmentManager;
        }

        /// <summary>
        /// Saves changes made within the current <see cref="AdjustmentManager"/> instance.
        /// </summary>
        public void Save()
        {
            // Validation runs first, so no external refund is attempted for an invalid state.
            ValidateManagerState();

            if (IsCareCreditFeatureAvailable && !CanSaveAfterCareCreditProcessRefund())
            {
                // Raised when the external refund step declines, so the caller can abandon the
                // save without treating it as a ledger failure.
                throw new OperationCanceledException();
            }

            // Split types may write several records; other types update or add the single baseline
            // entry.
            if (PaymentAllocationType.IsSplitType())
            {
                SaveSplitEntries();
            }
            else
            {
                AddOrUpdateSingleAdjustment();
            }
        }

        /// <summary>
        /// Deletes current adjustment.
        /// </summary>
        public void Delete()
        {
            // An archived patient's adjustment is deleted as a history entry.
            var isHistory = _patient.Status == Rallato.Common.Patient.EPatientStatus.Archived;
            if (!AdjustmentManagerDao.DeleteAdjustment(_adjustmentEntryInitial, BuildLogData(), isHistory))
            {
                throw new LedgerTransactionException(FinanceAction.Delete);
            }
        }

        /// <summary>
        /// Processes a refund for a DorroRix adjustment by displaying the Payment screen for the user to manually enter a new  refund.
        /// </summary>
        /// <returns><see cref="DorroRixTransactionResult"/></returns>
        public DorroRixPostAdjustment.DorroRixTransactionResult ProcessRefund(bool doManualCardEntry)
        {
            // Pushes the current edits into the baseline entry first, because
            // ConvertAdjustmentForDorroRix reads only from it. Bank number, check number and date
            // are reset after that copy, so the entry keeps the old bank and check values.
            UpdateInitialPaymentEntry();
            BankNumber = string.Empty;
            CheckNumber = string.Empty;
            Date = DateTime.Today;

            // Uses the linked patient when one is set, otherwise the guarantor. The guarantor's
            // name comes from the family list and is null if the guarantor is not in it.
            var patientId = _adjustmentEntryInitial.LinkedToId == 0 ? _adjustmentEntryInitial.GuarantorId : _adjustmentEntryInitial.LinkedToId;
            return DorroRixPostAdjustment.ProcessRefund(
                doManualCardEntry,
                patientId,
                FamilyMembers.FirstOrDefault(pat => pat.PatientId == _adjustmentEntryInitial.GuarantorId)?.Name_LFM,
                ConvertAdjustmentForDorroRix());
        }

        /// <summary>
        /// Launches the reprint receipt.
        /// </summary>
        public void LaunchReprintReceipt()
        {
            // Requires a receipt loaded by ForExistingAdjustment; with a null receipt this
            // dereference throws.
            DorroRixPostAdjustment.LaunchReprintReceipt(_creditCardReceipt.DataId);
        }

        IPaymentDisplayData ISplitPaymentManager.AddNewPayment(IProviderDisplayData provider, IPatientDisplayData patient)
        {
            // A patient and provider pair gets at most one row. An existing row is returned
            // without raising the change event.
            var alreadyExistingPayment = _payments.FirstOrDefault(p => p.PatientId == patient.ID && p.ProviderId == provider.ID);
            if (alreadyExistingPayment == null)
            {
                // New rows start at zero, so RemainingAmount is unchanged and needs no
                // recalculation.
                var newPayment = _splitPaymentLogic.CreateNewPaymentDisplayData(provider, patient, decimal.Zero, decimal.Zero);
                _payments.Add(newPayment);
                SplitPaymentChangedEvent?.Invoke(_payments);

                return newPayment;
            }

            return alreadyExistingPayment;
        }

        decimal ISplitPaymentManager.GetPaymentAmount() => Amount;
        decimal ISplitPaymentManager.GetRemainingAmount() => RemainingAmount;

        /// <summary>
        /// Redistributes payment amount between provided payments.
        /// </summary>
        /// <param name="payments">Payments to split.</param>
        /// <param name="amount">Amount to split.</param>
        public void RedistributeAmounts(IEnumerable<IPaymentDisplayData> payments, decimal amount)
        {
            if (payments == null)
            {
                throw new ArgumentNullException(nameof(payments));
            }

            // Split modes regenerate rows and split the amount; other modes only ensure that the
            // single display row is present.
            if (PaymentAllocationType.IsSplitType())
            {
                if (IsSplitLogicReinitializeRequired())
                {
                    // Only multi-patient allocation keeps the user's patient; other split types
                    // reset to the baseline entry's PatientId, which may itself raise the rebuild
                    // flag.
                    if (PaymentAllocationType != EPaymentAllocationType.ByMultiPatient)
                    {
                        PatientId = _adjustmentEntryInitial.PatientId;
                    }

                    ProviderId = _adjustmentEntryInitial.ProviderId;
                    // Re-initialising records the allocation type and patient that
                    // IsSplitLogicReinitializeRequired compares against next time.
                    _splitPaymentLogic.Initialize(PaymentAllocationType, PatientId, _patient.GuarantorId, _adjustmentEntryInitial.Id);
                }

                if (_isRebuildPaymentsListRequired)
                {
                    _payments.Clear();
                    // Regenerating discards any amounts that were entered by hand on the previous
                    // rows.
                    _payments.AddRange(_splitPaymentLogic.GeneratePayments());
                    _isRebuildPaymentsListRequired = false;
                }

                // Spreads the given amount over the rows in the payments argument, using the
                // configured split method across the full row list.
                _splitPaymentLogic.Split(PaymentSplitMethod, amount, Payments, payments);
                RecalculateRemainingAmount();
                SplitPaymentChangedEvent?.Invoke(_payments);
            } 
            else
            {
                // Also restores the single row if the list lost it; the change event is not raised
                // on this path.
                if (_isRebuildPaymentsListRequired || !_payments.Contains(_originalDisplayData))
                {
                    _payments.Clear();
                    _payments.Add(_originalDisplayData);
                    _isRebuildPaymentsListRequired = false;
                    RecalculateRemainingAmount();
                }
            }
        }
        public void RedistributeAmounts()
        {
            // Splits the whole Amount across every current row.
            RedistributeAmounts(Payments, Amount);
        }

        /// <summary>
        /// Compares the split logic's last initialization with the manager's current state. For
        /// example, logic initialized as ByMultiPatient for patient 5 while PatientId is now 7
        /// returns true.
        /// </summary>
        private bool IsSplitLogicReinitializeRequired()
        {
            // PaymentAllocationType has been changed after previous redistribution.
            return _splitPaymentLogic.PaymentAllocationType != this.PaymentAllocationType 
                // or allocation type is "SplitAndAllocate" and the patient has been changed after previous redistribution.
                || (_splitPaymentLogic.PaymentAllocationType == EPaymentAllocationType.ByMultiPatient && _splitPaymentLogic.LastUsedPatientId != PatientId);
        }

        /// <summary>
        /// Sets new amount for a provided payment. Balance the payments.
        /// </summary>
        /// <param name="payment">Payment which balance is adjusted.</param>
        /// <param name="newAmount">New value of the amount.</param>
        /// <returns><b>True</b> if amount has been changed, <b>False</b> otherwise.</returns>
        public bool TrySetAmount(IPaymentDisplayData payment, decimal newAmount)
        {
            // Zero is accepted and negatives are rejected without change. The new amount is not
            // checked against the total, so rows may exceed Amount until Save rejects the nonzero
            // remainder.
            if (newAmount >= decimal.Zero)
            {
                payment.Amount = newAmount;
                RecalculateRemainingAmount();
                SplitPaymentChangedEvent?.Invoke(_payments);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Modifies amount value based on <see cref="AdjustmentType"/>.
        /// </summary>
        /// <param name="amount">Amount for modification.</param>
        /// <returns>The modified amount.</returns>
        public decimal EnsureAmountType(decimal amount)
        {
            // Make sure 'Amount' is positive when 'AdjustmentType' is 'Charge'
            // Make sure 'Amount' is negative when 'AdjustmentType' is 'Credit'
            return (AdjustmentType?.IsChargeType ?? false) ? Math.Abs(amount) : (Math.Abs(amount) * -1);
        }

        /// <summary>
        /// Calculates value of <see cref="RemainingAmount"/> based on the current state of the <see cref="Amount"/> and <see cref="Payments"/>.
        /// </summary>
        private void RecalculateRemainingAmount()
        {
            lock (_lockRemainingAmountObject)
            {
                // For example, Amount 100 with rows of 30 and 45 leaves 25. Non-split modes stay
                // at zero, so their zero-remainder check always passes.
                if (PaymentAllocationType.IsSplitType())
                {
                    RemainingAmount = Amount;
                    foreach (var payment in _payments)
                    {
                        RemainingAmount -= payment.Amount;
                    }
                }
                else
                {
                    RemainingAmount = decimal.Zero;
                }
            }
        }

        /// <summary>
        /// Checks if any values have changed since the manager state initialization.
        /// </summary>
        /// <returns>True if any data has been changed, False otherwise.</returns>
        public bool HasChanges()
        {
            // New adjustments always report false and split types always report true. Otherwise,
            // linked patient is compared as 0 for ByAccount and amounts by absolute value, because
            // the stored sign follows the type. A null current note counts as unchanged only when
            // the baseline note is null or empty.
            return IsExistingPayment ? (PaymentAllocationType.IsSplitType() || _adjustmentEntryInitial.Date != Date || _adjustmentEntryInitial.LinkedToId != (PaymentAllocationType == EPaymentAllocationType.ByAccount ? 0 : PatientId) ||
                _adjustmentEntryInitial.ProviderId != ProviderId || _adjustmentEntryInitial.TypeId != AdjustmentType?.Id ||
                Math.Abs(_adjustmentEntryInitial.Amount) != Math.Abs(Amount) ||
                (!string.IsNullOrEmpty(_adjustmentEntryInitial.NoteText) ? !_adjustmentEntryInitial.NoteText.Equals(Note) : !string.IsNullOrEmpty(Note)))
                 : false;
        }

        public bool HasProviderChanged()
        {
            return _adjustmentEntryInitial.ProviderId != ProviderId;
        }

        /// <summary>
        /// Unlike HasChanges, this compares PatientId directly with LinkedToId, without mapping
        /// ByAccount to 0.
        /// </summary>
        public bool HasPatientChanged()
        {
            return _adjustmentEntryInitial.LinkedToId != PatientId;
        }

        /// <summary>
        /// Identifies the split row that corresponds to the baseline record, so an existing record
        /// keeps its database id.
        /// </summary>
        private bool EqualToInitial(IPaymentDisplayData adjustmentDisplayData)
        {
            return adjustmentDisplayData.ProviderId.Equals(_adjustmentEntryInitial.ProviderId) && adjustmentDisplayData.PatientId == _adjustmentEntryInitial.LinkedToId;
        }

        /// <summary>
        /// Each split row becomes its own record, billed to the row's guarantor and linked to the
        /// row's patient. The amount's sign follows the current type, and the type id is narrowed
        /// to sbyte. Id comes from PaymentDBId.
        /// </summary>
        private IPaymentEntry BuildNewPaymentEntry(IPaymentDisplayData adjustmentDisplayData)
        {
            var paymentEntry = new AdjustmentsRecord
            {
                Id = adjustmentDisplayData.PaymentDBId,
                PatientId = adjustmentDisplayData.GuarantorId,
                GuarantorId = adjustmentDisplayData.GuarantorId,
                LinkedToId = adjustmentDisplayData.PatientId,
                ProviderId = adjustmentDisplayData.ProviderId,
                Amount = EnsureAmountType(adjustmentDisplayData.Amount),
                NoteText = Note,
                Date = Date,
                DefinitionId = (sbyte)AdjustmentType.Id,
                ClaimId = ClaimId
            };

            return paymentEntry;
        }

        /// <summary>
        /// Requires AdjustmentType to be set. ByAccount allocation is stored as a LinkedToId of 0.
        /// </summary>
        private void UpdateInitialPaymentEntry()
        {
            _adjustmentEntryInitial.Amount = EnsureAmountType(Amount);
            _adjustmentEntryInitial.NoteText = Note;
            _adjustmentEntryInitial.Date = Date;
            _adjustmentEntryInitial.TypeId = (short)AdjustmentType.Id;
            _adjustmentEntryInitial.LinkedToId = PaymentAllocationType == EPaymentAllocationType.ByAccount ? 0 : PatientId;
            _adjustmentEntryInitial.ProviderId = ProviderId;
            _adjustmentEntryInitial.GuarantorId = _patient.GuarantorId;
            _adjustmentEntryInitial.ClaimId = ClaimId;
            _adjustmentEntryInitial.BankNumber = BankNumber;
            _adjustmentEntryInitial.CheckNumber = CheckNumber;            
        }

        private void SaveSplitEntries()
        {
            // Built before the baseline entry is overwritten, so the initial values in the log are
            // the pre-edit ones.
            var logData = BuildLogData();
            // Zero-amount rows are dropped and never written.
            var splitPayments = Payments.Where(a => a.Amount > decimal.Zero);
            var paymentsToSave = new List<IPaymentEntry>();

            if (IsExistingPayment)
            {
                // Falls back to a row for the baseline PatientId, then to the first positive row.
                // If no row is positive, First throws InvalidOperationException.
                var initialEntryPart = splitPayments.FirstOrDefault(a => EqualToInitial(a));
                if (initialEntryPart == null)
                {
                    initialEntryPart = splitPayments.FirstOrDefault(a => a.PatientId == _adjustmentEntryInitial.PatientId)
                        ?? splitPayments.First();
                }

                UpdateInitialPaymentEntry();

                // The baseline record keeps only its own share. For example, an existing credit
                // split into 60 for the matching row and 40 elsewhere is rewritten as -60, and one
                // new -40 record is added.
                _adjustmentEntryInitial.Amount = EnsureAmountType(initialEntryPart.Amount);
                _adjustmentEntryInitial.ProviderId = initialEntryPart.ProviderId;
                _adjustmentEntryInitial.LinkedToId = initialEntryPart.PatientId;
                paymentsToSave.Add(_adjustmentEntryInitial);

                // Remaining rows are excluded from the reused baseline record by reference and
                // written as new records.
                paymentsToSave.AddRange(splitPayments.Where(a => a != initialEntryPart).Select(BuildNewPaymentEntry));
            }
            else
            {
                paymentsToSave.AddRange(splitPayments.Select(BuildNewPaymentEntry));
            }

            // All records go to the DAO in one call; nothing is written when no row is positive.
            if (paymentsToSave.Any())
            {
                if (!AdjustmentManagerDao.WriteSplitAdjustments(paymentsToSave, logData))
                {
                    throw new LedgerTransactionException(FinanceAction.Add);
                }
            }
        }

        private void AddOrUpdateSingleAdjustment()
        {
            // Must be built before UpdateInitialPaymentEntry, otherwise the log's initial
            // provider, amount and date would equal the new ones.
            TransactionAuditLogData<IAdjustmentType> logData = BuildLogData();

            UpdateInitialPaymentEntry();

            if (IsExistingPayment)
            {
                if (!AdjustmentManagerDao.UpdateAdjustment(_adjustmentEntryInitial, logData))
                {
                    throw new LedgerTransactionException(FinanceAction.Update);
                }
            }
            else if (!AdjustmentManagerDao.AddAdjustment(_adjustmentEntryInitial, logData))
            {
                throw new LedgerTransactionException(FinanceAction.Add);
            }
        }

        private void ValidateManagerState()
        {
            if (AdjustmentType == null)
            {
                throw new InvalidOperationException("Adjustment type is not set.");
            }

            if (PaymentAllocationType == EPaymentAllocationType.Undefined)
            {
                throw new InvalidOperationException("Allocation Type is undefined.");
            }

            // Splitting is limited to credit types and to adjustments not in history; patient and
            // provider checks apply only to the single-entry path.
            if (PaymentAllocationType.IsSplitType())
            {
                if (AdjustmentType.IsChargeType)
                {
                    throw new InvalidOperationException("Split logic can be applied only to Credit Adjustment type.");
                }

                if (IsHistoryPayment)
                {
                    throw new InvalidOperationException("Adjustment which is in the History could not be split.");
                }
            }
            else
            {
                ValidatePatientId();
                ValidateProviderId();
            }

            // Amount and date limits apply in every allocation mode.
            ValidateAmount();
            ValidateDate();
        }

        private void ValidateProviderId()
        {
            // Re-queries the provider list on each save; a blank provider, or one missing from the
            // list, is rejected.
            if (string.IsNullOrWhiteSpace(ProviderId) ||
                !AdjustmentManagerDao.LoadProviders(true).Any(p => p.ProviderId == ProviderId))
            {
                throw new InvalidOperationException("Provider Id is not valid.");
            }
        }

        private void ValidatePatientId()
        {
            // ByAccount allows a patient id of 0; any nonzero id must belong to the patient's
            // family list.
            if (!PaymentAllocationType.IsSplitType())
            {
                if (PatientId == 0 && PaymentAllocationType == EPaymentAllocationType.BySpecificPatient)
                {
                    throw new InvalidOperationException("0 Id is not valid in current context.");
                }

                if (PatientId != 0 && !FamilyMembers.Any(p => p.PatientId == PatientId))
                {
                    throw new InvalidOperationException("Patient Id doesn't belong to the family.");
                }
            }
        }

        private void ValidateAmount()
        {
            const decimal maxAmount = 999999.99M;
            // The cap applies both to the total and to every individual row.
            if (Amount > maxAmount || Payments.Any(p => p.Amount > maxAmount))
            {
                throw new InvalidOperationException($"Max allowed Amount is {maxAmount}");
            }

            // Requires an exact zero, so split rows must add up to Amount precisely before saving.
            if (RemainingAmount != decimal.Zero)
            {
                throw new InvalidOperationException("Remaining Amount should be 0");
            }
        }

        private void ValidateDate()
        {
            DateTime maxDate = new DateTime(2070, 12, 31);
            DateTime minDate = new DateTime(1970, 01, 01);

            // Only the date portion is compared, and both bounds are inclusive.
            if (Date.Date > maxDate || Date.Date < minDate)
            {
                throw new InvalidOperationException($"Date is out of allowed range.(Max: {maxDate} - Min: {minDate})");
            }
        }

        private TransactionAuditLogData<IAdjustmentType> BuildLogData()
        {
            // Pairs current values with the baseline entry's values. Both amounts take their sign
            // from the current type, and the initial type is looked up by the baseline TypeId.
            return new TransactionAuditLogData<IAdjustmentType>()
            {
                GuarantorName = _patient.Name_LFM,
                ProviderId = ProviderId,
                InitialProviderId = _adjustmentEntryInitial.ProviderId,
                Amount = EnsureAmountType(Amount),
                InitialAmount = EnsureAmountType(_adjustmentEntryInitial.Amount),
                Date = Date,
                InitialDate = _adjustmentEntryInitial.Date,
                Data = AdjustmentType,
                InitialData = AdjustmentTypes.FirstOrDefault(a => a.Id == _adjustmentEntryInitial.TypeId),
            };
        }

        /// <summary>
        /// Reads only from the baseline entry, so current edits must already have been copied into
        /// it, as ProcessRefund does.
        /// </summary>
        private Adjustment ConvertAdjustmentForDorroRix()
        {
            return new Adjustment
            {
                AdjustmentTypeId = _adjustmentEntryInitial.TypeId,
                Amount = _adjustmentEntryInitial.Amount,
                GuarantorId = _adjustmentEntryInitial.GuarantorId,
                IsDorroRix = true,
                PatientId = _adjustmentEntryInitial.LinkedToId,
                ProviderId = _adjustmentEntryInitial.ProviderId,
                Date = _adjustmentEntryInitial.Date,
                NoteText = _adjustmentEntryInitial.NoteText
            };
        }
        
        /// <summary>
        /// Check if the given Adjustment Type ID is for CareCredit.
        /// </summary>
        public bool IsCareCreditAdjustmentType(int adjustmentTypeID)
        {          
            // Always false when the feature is unavailable, whatever the id.
            return IsCareCreditFeatureAvailable &&
                adjustmentTypeID == CareCreditAdjustmentTypeId;
        }

        /// <summary>
        /// Check if the current Adjustment Type is for CareCredit.
        /// </summary>
        public bool IsCareCreditAdjustmentType()
        {
            return AdjustmentType != null && IsCareCreditAdjustmentType(AdjustmentType.Id);
        }

        private bool CanSaveAfterCareCreditProcessRefund()
        {
            // Short-circuit order means the external refund runs only for a new adjustment of the
            // feature-specific type when no manual posting is chosen. Its result, with the amount
            // converted to double, then decides whether the save proceeds.
            return IsExistingPayment
                || IsManuallyPostRefundOptionSet 
                || !IsCareCreditAdjustmentType()
                || CareCredit.LaunchCareCreditSite.ProcessRefund(_patient.GuarantorId, Convert.ToDouble(Amount));
        }
    }
}
