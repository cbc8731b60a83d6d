/*
 * Manages one patient payment from creation or loading, through editing and optional splitting
 * across providers and family members, to a transactional database write. The payment record being
 * edited is kept alongside a clone taken once setup is finished; that clone is the baseline for
 * change detection and the key for loading the guarantor's payment agreement. Family members are
 * loaded lazily from a target patient id and passed to a split-payment logic object, which
 * supplies the per-provider and per-patient rows cached in _payments. Changing the allocation
 * type, split method or amount reinitializes or redistributes those rows and raises
 * SplitPaymentChangedEvent. WritePayments opens a transaction and writes either one record or one
 * record per non-zero row, then optionally a card receipt and its links, committing only when
 * every step succeeded.
 */
using Pelnero.Common;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Pelnero.DorroRix.DataAccess;
using Rallato.AccountAPI.Payments.Business.SplitPayment;
using Rallato.Common;
using Rallato.Common.Documents;
using Rallato.Common.Finance;
using Rallato.Controls.Core.DataProviders;
using Rallato.PaymentImport.DataAccess;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.POAssist;
using Rallato.POAssist.Account;
using Rallato.POAssist.Finance;
using Rallato.PORep.Finance;
using FeatuerFlipperHelper;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Entities;
using Brivino.Pos.Gui.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.AccountAPI.Payments.Business
{
    using PaymentAgreement = Rallato.POAssist.Finance.PaymentAgreement;
    /// <summary>
    /// Each instance wraps a single payment. The constructors and factory methods assign the base
    /// payment, split method and allocation type before cloning the original and loading the
    /// agreement, because LoadPaymentAgreeRecord reads the clone.
    /// </summary>
    public class PaymentManager : IPaymentManager, IAllocationExtendedElement, IPaymentAllocationElement, IFamilyMembersProvider, ISplitPaymentManager, IDisposable
    {
        private readonly ILog log = Logging.MakeLogger(typeof(PaymentManager));
        /// <summary>
        /// Width of the name column in the split audit line. Names are cut to 32 characters first,
        /// so padding to 33 always leaves at least one space before the payment type.
        /// </summary>
        const int AuditNamePadLength = 33;
        const int NonZeroPaymentCode = 52026;
        const int ErrorPaymentWriteCode = 52025;
        /// <summary>
        /// Backing value for LastError, returned and reset by that property's getter.
        /// </summary>
        private int _lastError = 0;

        public int LastError
        {
            get
            {
                // With no base payment the getter returns 0 and leaves the stored value untouched;
                // otherwise it returns the stored value and clears it, so a second read returns 0.
                int error = 0;

                if (_basePayment != null)
                {
                    error = _lastError;
                    _lastError = 0;
                }

                return error;
            }
        }

        /// <summary>
        /// The record being edited. It is null on the public parameterless path until a factory
        /// assigns it, and again after Dispose. Several properties below dereference it without a
        /// null check.
        /// </summary>
        protected IPaymentEntry _basePayment = null;
        /// <summary>
        /// Snapshot cloned after setup. ChangesOccurred compares against it, and
        /// LoadPaymentAgreeRecord reads its GuarantorId.
        /// </summary>
        private IPaymentEntry _originalPayment;
        /// <summary>
        /// Created lazily, either by the SplitLogic getter or by SetPaymentAllocationType the first
        /// time a split type is chosen.
        /// </summary>
        private ISplitPaymentLogic splitLogic = null;
        /// <summary>
        /// Describes the most recent successful write or delete. GetLastModifiedPayments reports
        /// it, and the receipt-linking code reads the record ids kept in _lastDBPaymentRecords.
        /// </summary>
        private EPaymentDBOperation _lastDbOperation = EPaymentDBOperation.NoDBOperationApplied;
        private List<IBatchPaymentData> _lastDBPaymentRecords = new List<IBatchPaymentData>();
        /// <summary>
        /// Filled from the family list of _paymentTargetId on first access. A null list or an empty
        /// list triggers a reload on every access to FamilyMembers.
        /// </summary>
        private List<Patient> _familyMembers = null;
        /// <summary>
        /// Cache of split rows, taken from SplitLogic.GetPayments the first time GetPayments runs
        /// under a split type. It is cleared by ReInitializeData and Dispose. RedistributeAmounts
        /// changes amounts only while this cache is non-null.
        /// </summary>
        private List<IPaymentDisplayData> _payments = null;
        /// <summary>
        /// Patient id whose family list is loaded. It is set by the private constructor, and the
        /// post-dated cheque factory switches it to the guarantor for family-account allocation.
        /// </summary>
        private int _paymentTargetId = 0;
        private readonly IAccountSubmissionDao accountSubmissionsDao;
        private readonly IDefaultPaymentOptionsManager defaultPaymentOptions;
        protected CreditCardReceiptDao _creditCardReceiptDao;

        public ISplitPaymentLogic SplitLogic
        {
            get
            {
                // Creating the logic here uses FamilyMembers only. Unlike
                // SetPaymentAllocationType, this path neither copies
                // AutoAllocateToInactiveProvider nor calls InitializeProvPaymentData.
                return splitLogic ?? (splitLogic = new SplitPayment.SplitPayBusinessLogic(FamilyMembers));
            }
            set
            {
                splitLogic = value;
            }
        }

        /* SplitPaymentChangedEvent is fired when the manager class posts
         * back to Form-Level controls that anything total amount has changed
         * such as anytime the allocation type changes 
         */
        public event SplitPaymentChanged SplitPaymentChangedEvent;

        /// <summary>
        /// Communicates the currently selected manner the software is allowing used to distribute
        /// amounts for a split payment to multiple providers and multiple family members
        /// </summary>
        public EPaymentSplitMethod PaymentSplitMethod { get; private set; }

        /// <summary>
        /// Used for user interfaces to know whether or not the software should
        /// automatically move payment amounts previously applied to an inactive provider
        /// to an active provider that will be listed in the interfaces where payment amounts are
        /// allocated. Defaulted to true, setting this value won't affect anything but what's loaded
        /// on a screen until the custom allocation screen is loaded
        /// </summary>
        public bool AutoAllocateToInactiveProvider { get; set; }

        public PaymentTypeDataProvider PaymentTypeProvider { get; private set; }

        public PaymentManager(IAccountSubmissionDao accountSubmissionDao = null)
        {
            // Leaves _paymentTargetId at 0 and _basePayment null. Callers of this constructor must
            // supply both before using family- or payment-dependent members.
            PaymentTypeProvider = new PaymentTypeDataProvider();
            AutoAllocateToInactiveProvider = true;
            accountSubmissionsDao = accountSubmissionDao ?? new AccountSubmissionDao();
        }

        /// <summary>
        /// Wraps an existing payment for management by this class
        /// </summary>
        public PaymentManager(IPaymentEntry existingPayment, IDefaultPaymentOptionsManager defaultPaymentOptionsManager, IAccountSubmissionDao accountSubmissionDao = null) :
            this(existingPayment.PatientPaymentLink != 0 ? existingPayment.PatientPaymentLink : existingPayment.GuarantorId, accountSubmissionDao)
        {
            _basePayment = existingPayment;
            defaultPaymentOptions = defaultPaymentOptionsManager;
            // defaultPaymentOptions has to be assigned first, because
            // GetInitialPaymentAllocationType reads it. Passing false means nothing is
            // redistributed when the type already matches.
            SetPaymentAllocationType(GetInitialPaymentAllocationType(existingPayment), false);
            SetPaymentSplitMethod(defaultPaymentOptions.PaymentSplitMethod);
            // The clone is taken after the allocation type and split method are set and before the
            // agreement is loaded, since LoadPaymentAgreeRecord returns early while
            // _originalPayment is null.
            _originalPayment = (IPaymentEntry)_basePayment.Clone();
            LoadPaymentAgreeRecord();
        }

        /// <summary>
        /// A payment with no patient link (link 0) stays ByAccount when the default is either
        /// ByAccount or DoNotSplit_AttachToFamilyAccount. Every other combination, including any
        /// linked payment, starts as BySpecificPatient.
        /// </summary>
        private EPaymentAllocationType GetInitialPaymentAllocationType(IPaymentEntry existingPayment)
        {
            if (existingPayment.PatientPaymentLink == 0)
            {
                if (defaultPaymentOptions.AllocationType == EPaymentAllocationType.ByAccount || defaultPaymentOptions.AllocationType == EPaymentAllocationType.DoNotSplit_AttachToFamilyAccount)
                {
                    return EPaymentAllocationType.ByAccount;
                }
            }

            return EPaymentAllocationType.BySpecificPatient;
        }

        /// <summary>
        /// Only stores the target id; family members are loaded later, on the first read of
        /// FamilyMembers.
        /// </summary>
        private PaymentManager(int paymentTargetId, IAccountSubmissionDao accountSubmissionDao = null) : this(accountSubmissionDao)
        {
            _paymentTargetId = paymentTargetId;
        }

        bool IAllocationExtendedElement.IsClaimContext => false;

        /// <summary>
        /// Same list as GetPayments: the cached split rows for split types, or a fresh empty list
        /// otherwise.
        /// </summary>
        public IEnumerable<IPaymentDisplayData> Payments => GetPayments();

        public IEnumerable<IProviderBalanceData> ProviderBalances
        {
            get
            {
                // The SplitLogic getter creates the logic object when it is absent, so this branch
                // is skipped only when null was assigned through the setter.
                if (SplitLogic != null)
                {
                    return SplitLogic.GetProviderBalances(Payments);
                }

                return Enumerable.Empty<IProviderBalanceData>();
            }
        }

        public EPaymentAllocationType PaymentAllocationType { get; protected set; }
        public DateTime PaymentDate
        {
            get
            {
                return _basePayment.Date;
            }
            set
            {
                _basePayment.Date = value;
            }
        }

        /// <summary>
        /// Returns 1 when there is no base payment. The setter silently ignores values in that
        /// state.
        /// </summary>
        public short PaymentType
        {
            get
            {
                if (_basePayment == null)
                {
                    return 1;
                }
                else
                {
                    return _basePayment.PaymentTypeId;
                }
            }
            set
            {
                if (_basePayment != null)
                {
                    _basePayment.PaymentTypeId = value;
                }
            }
        }

        public string NoteText
        {
            get
            {
                return _basePayment.NoteText;
            }
            set
            {
                _basePayment.NoteText = value;
            }
        }

        public string CheckNumber
        {
            get
            {
                if (_basePayment == null)
                {
                    return string.Empty;
                }

                return _basePayment.CheckNumber;
            }
            set
            {
                if (_basePayment != null) { _basePayment.CheckNumber = value; }
            }
        }

        public string BankNumber
        {
            get
            {
                if (_basePayment == null)
                {
                    return string.Empty;
                }

                return _basePayment.BankNumber;
            }
            set
            {
                if (_basePayment != null) { _basePayment.BankNumber = value; }
            }
        }

        /// <summary>
        /// The getter needs a base payment. The setter ignores null or empty ids, as well as any
        /// value while no base payment exists.
        /// </summary>
        public string ProviderId
        {
            get
            {
                return _basePayment.ProviderId;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    if (_basePayment != null)
                    {
                        _basePayment.ProviderId = value;
                    }
                }
            }
        }

        /// <summary>
        /// A link of 0 means the payment belongs to the account, so the guarantor's patient id is
        /// returned. Otherwise the family member whose AttachmentKey.ForiegnKey equals the link is
        /// used.
        /// </summary>
        public virtual int ApplyToSpecificPatient
        {
            get
            {
                if (_basePayment.PatientPaymentLink == 0)
                {
                    return Guarantor.PatientId;
                }
                else
                {
                    return FamilyMembers.FirstOrDefault(pat => pat.AttachmentKey.ForiegnKey == _basePayment.PatientPaymentLink).PatientId;
                }
            }
        }

        public int PaymentId
        {
            get
            {
                return _basePayment.PaymentId;
            }
        }

        /// <summary>
        /// Also returns true when there is no base payment.
        /// </summary>
        public bool IsHistoryPayment
        {
            get
            {
                return _basePayment == null || _basePayment.IsInHistory;
            }
        }

        public int PowerPayTransactionId => _basePayment.EasyPayTransId;

        public bool HasPaymentAgreement => PaymentAgreement != null;

        /// <summary>
        /// DateTime.MaxValue stands for "no agreement", so comparisons against this date treat a
        /// missing agreement as later than any real date.
        /// </summary>
        public DateTime PaymentAgreementDate
        {
            get
            {
                if (!HasPaymentAgreement)
                {
                    return DateTime.MaxValue;
                }                

                return PaymentAgreement.PADate;
            }
        }

        /// <summary>
        /// A PaymentId of 0 marks a record that has not been stored yet. That selects Insert rather
        /// than Update when writing and blocks DeletePayment.
        /// </summary>
        public bool IsNewPayment
        {
            get
            {
                return _basePayment.PaymentId == 0;
            }
        }

        /// <summary>
        /// For CareCredit
        /// </summary>
        public string CareCreditPracticeMemoText
        {
            get
            {
                return _basePayment.PracticeMemoText;
            }
            set
            {
                _basePayment.PracticeMemoText = value;
            }
        }

        /// <summary>
        /// For CareCredit
        /// </summary>
        public string CareCreditFinanceOptionText
        {
            get
            {
                return _basePayment.FinanceOptionText;
            }
            set
            {
                _basePayment.FinanceOptionText = value;
            }
        }

        public PaymentTypeDataProvider PaymentTypeManager => PaymentTypeProvider;

        bool IAllocationExtendedElement.IsExistingTransaction => !IsNewPayment;
        public PaymentAgreement PaymentAgreement { get; private set; }

        /// <summary>
        /// The most direct way to confirm if a payment can be applied
        /// If payment isn't valid, UI layer should be able to determine why
        /// and an error message
        /// </summary>
        public bool ArePaymentsValid
        {
            get
            {
                if (GetPaymentAmount() < 0)
                {
                    return false;
                }

                if (PaymentAllocationType.IsSplitType() && GetRemainingAmount() != 0)
                {
                    return false;
                }

                return true;
            }
        }

        public IEnumerable<ITransactionPatient> FamilyMembers
        {
            get
            {
                // The family is loaded for _paymentTargetId. When that patient has no family
                // members the list stays empty, and the load is repeated on each access.
                if (_familyMembers == null || _familyMembers.Count == 0)
                {
                    LoadFamilyMembersForPatient(new Patient(_paymentTargetId));
                }
                return _familyMembers;
            }
        }

        /// <summary>
        /// The first family member flagged as guarantor, or null if none is flagged.
        /// </summary>
        public ITransactionPatient Guarantor => FamilyMembers?.FirstOrDefault(pat => pat.IsGuarantor);

        public bool ApplyToPaymentAgreement
        {
            get { return _basePayment?.ApplyToPaymentAgreement ?? false; }
            set
            {
                if (_basePayment != null)
                {
                    // Can only be set true when an agreement was found, so setting true without an
                    // agreement stores false.
                    _basePayment.ApplyToPaymentAgreement = value && HasPaymentAgreement;
                }
            }
        }

        public bool PreventApplyToPaymentAgreementDefault { get; private set; }

        /// <summary>
        /// A patient id of 0 throws ArgumentException before the try block, so it reaches the
        /// caller unwrapped. Failures inside the try are rethrown as a plain Exception that keeps
        /// only the original message.
        /// </summary>
        internal static PaymentManager ConstructInstanceForNewPayment(int patientId, decimal amount = 0.00M, int powerPayTransactionId = 0)
        {
            if (patientId == 0)
            {
                throw new ArgumentException("Invalid patient id or GuarantorId, cannot create payment");
            }

            try
            {
                PaymentManager toReturn = new PaymentManager(patientId);
                var settings = new DefaultPaymentOptionsManager();

                Patient patient = new Patient(patientId);
                // Reading Guarantor here loads the family of patientId. When no guarantor is
                // found, patientId is used for both PatientId and GuarantorId.
                toReturn._basePayment = new PaymentRecord()
                {
                    PatientPaymentLink = patientId,
                    PatientId = toReturn.Guarantor?.GuarantorId ?? patientId,
                    GuarantorId = toReturn.Guarantor?.GuarantorId ?? patientId,
                    ProviderId = patient.PrimaryProviderId,
                    PaymentTypeId = toReturn.PaymentTypeProvider.GetDefaultPaymentTypeId(),
                    CreateDate = Rallato.Persist.Core.ServerTime.Date,
                    Date = Rallato.Persist.Core.ServerTime.Date,
                    EasyPayTransId = powerPayTransactionId,
                    Amount = -1 * Math.Abs(amount)
                };

                toReturn.AutoAllocateToInactiveProvider = !settings.IsAutoAllocateToInactiveProviderDisabled;
                // The split method is set before the allocation type, so the first redistribution
                // triggered by SetPaymentAllocationType already uses the configured method.
                toReturn.SetPaymentSplitMethod(settings.PaymentSplitMethod);
                toReturn.SetPaymentAllocationType(settings.AllocationType);
                // Cloned only after every default is applied, so a freshly built payment reports
                // no changes until the user edits it.
                toReturn._originalPayment = (PaymentRecord)toReturn._basePayment.Clone();
                toReturn.LoadPaymentAgreeRecord();

                //need load the payment agreement data, before we can run below process.
                toReturn.PreventApplyToPaymentAgreementDefault = toReturn.GetApplyPaymentAgreementDefaults().OnlyApplyFromPaymentAgreementOptions;
                // The agreement defaults to applied only when the settings do not restrict it and
                // an agreement exists; the ApplyToPaymentAgreement setter drops true when there is
                // none.
                toReturn.ApplyToPaymentAgreement = !toReturn.PreventApplyToPaymentAgreementDefault;                

                return toReturn;
            }
            catch (Exception e)
            {
                throw new Exception("Unable to create new payment: " + e.Message);
            }
        }

        /// <summary>
        /// Get the default option for whether any electronic payments should be automatically linked to this payment's payment agreement
        /// </summary>
        private PaymentAgreementSettingsData GetApplyPaymentAgreementDefaults()
        {
            return new PaymentAgreementDefaultSettingDao().Get();
        }

        public static PaymentManager ConstructInstanceForPostDatedCheque(PostDatedChequeRecord pdcRecord)
        {
            // A zero ApplyToId or ChequeId throws before the try block, so this exception is not
            // wrapped.
            if (pdcRecord.ApplyToId == 0 || pdcRecord.ChequeId == 0)
            {
                throw new Exception("Invalid patient id or GuarantorId, cannot create payment");
            }

            try
            {
                PaymentManager toReturn = new PaymentManager(pdcRecord.ApplyToId);
                // Family members are loaded here for ApplyToId. The guarantor is then dereferenced
                // directly, so a family without a flagged guarantor fails inside the try block.
                ITransactionPatient guarantor = toReturn.Guarantor;
                toReturn._basePayment = new PaymentRecord()
                {
                    PatientPaymentLink = pdcRecord.ApplyToId,
                    PatientId = guarantor.GuarantorId,
                    GuarantorId = guarantor.GuarantorId,
                    BankNumber = pdcRecord.BankNumber,
                    CheckNumber = pdcRecord.ChequeNumber,
                    CreateDate = Rallato.Persist.Core.ServerTime.Date,
                    Date = Rallato.Persist.Core.ServerTime.Date,
                    PaymentTypeId = (short)pdcRecord.PaymentTypeId,
                    EasyPayTransId = 0,
                    Amount = -1 * Math.Abs(pdcRecord.ChequeAmount)
                };

                int usedToFindProvider = pdcRecord.ApplyToId;
                // For family-account allocation the record loses its patient link, and the
                // guarantor becomes both the target id and the patient whose primary provider is
                // used. The family list is already loaded and non-empty, so it is not reloaded for
                // the new target id.
                if (pdcRecord.PaymentAllocationMethod.IsFamilyAccountAllocation())
                {
                    toReturn._basePayment.PatientPaymentLink = 0;
                    toReturn._paymentTargetId = guarantor.GuarantorId;
                    usedToFindProvider = guarantor.GuarantorId;
                }

                // With no provider on the cheque, the primary provider of the relevant family
                // member is used; the ProviderId setter ignores an empty result.
                if (string.IsNullOrWhiteSpace(pdcRecord.ApplyToProviderId))
                {
                    toReturn.ProviderId = toReturn.FindFamilyMemberByPatientId(usedToFindProvider).PrimaryProviderId;
                }
                else
                {
                    toReturn.ProviderId = pdcRecord.ApplyToProviderId;
                }

                toReturn.SetPaymentSplitMethod(pdcRecord.PaymentSplitMethod);
                toReturn.SetPaymentAllocationType(pdcRecord.PaymentAllocationMethod);
                // The snapshot is taken after every cheque field and allocation setting is
                // applied, so no changes are reported until the user edits the payment.
                toReturn._originalPayment = (PaymentRecord)toReturn._basePayment.Clone();
                toReturn.LoadPaymentAgreeRecord();
                return toReturn;
            }
            catch (Exception e)
            {
                throw new Exception("Unable to create new PaymentManager: " + e.Message);
            }
        }

        /// <summary>
        /// Compares the edited fields with the snapshot. A payment type change counts only for
        /// stored payments, because a new payment's type may still be adjusted freely. Note text
        /// and the CareCredit fields are not compared.
        /// </summary>
        public bool ChangesOccurred()
        {
            bool changesOccurred = false;
            if (_basePayment.Amount != _originalPayment.Amount || _basePayment.Date != _originalPayment.Date || _basePayment.CheckNumber != _originalPayment.CheckNumber || _basePayment.BankNumber != _originalPayment.BankNumber || _basePayment.ProviderId != _originalPayment.ProviderId || _basePayment.PatientPaymentLink != _originalPayment.PatientPaymentLink || _basePayment.ApplyToPaymentAgreement != _originalPayment.ApplyToPaymentAgreement)
            {
                changesOccurred = true;
            }
            else if (_basePayment.PaymentTypeId != _originalPayment.PaymentTypeId && !IsNewPayment)
            {
                changesOccurred = true;
            }

            return changesOccurred;
        }

        /// <summary>
        /// Narrower check covering amount, date and, for stored payments, payment type only.
        /// </summary>
        public bool ChangesOccurredPowerPay()
        {
            bool changesOccurred = false;
            if (
                (_basePayment.Amount != _originalPayment.Amount) ||
                (_basePayment.Date != _originalPayment.Date))
            {
                changesOccurred = true;
            }
            else if ((_basePayment.PaymentTypeId != _originalPayment.PaymentTypeId) && !IsNewPayment)
            {
                changesOccurred = true;
            }

            return changesOccurred;
        }

        /// <summary>
        /// True only for payments that were already card payments when loaded and whose amount has
        /// since changed.
        /// </summary>
        public bool ChangesOccurredInDorroRix()
        {
            return _originalPayment.IsDorroRix && _basePayment.Amount != _originalPayment.Amount;
        }
        

        public int GetGuarIdByPatientId(int patientId)
        {
            Patient target = new Patient(patientId);
            return target.GuarantorId;
        }

        /// <summary>
        /// A key of -1 is logged and ignored. The method returns true in every case.
        /// </summary>
        public bool SetApplyToSpecificPatient(int patientForeignKey)
        {
            if (patientForeignKey == -1)
            {
                log.Warn("Cannot change patient payment because null patient was passed in.");
            }
            else
            {
                // Evaluated before the link changes, comparing the new key with the current
                // ApplyToSpecificPatient value, so that split rows are rebuilt only when that
                // comparison differs.
                bool isChangeExecuted = patientForeignKey != ApplyToSpecificPatient;
                UpdatePatientPaymentLinkOnBasePayment(patientForeignKey);

                if (PaymentAllocationType.IsSplitType() && isChangeExecuted)
                {
                    RecalculateAllocations();
                }
            }

            return true;
        }

        /// <summary>
        /// Clears and rebuilds the split rows for the current type, then spreads the full payment
        /// amount across them.
        /// </summary>
        protected virtual void RecalculateAllocations()
        {
            ReInitializeData(PaymentAllocationType);
            RedistributeAmounts(GetPayments(), GetPaymentAmount());
        }

        protected virtual void UpdatePatientPaymentLinkOnBasePayment(int patientForeignKey)
        {
            _basePayment.PatientPaymentLink = patientForeignKey;
        }        

        public Patient FindPatientByFormattedName(string name)
        {
            // Only members that are Patient instances are searched; the first exact match on the
            // formatted name wins, or null is returned.
            return FamilyMembers?.OfType<Patient>().FirstOrDefault<Patient>(p => p.Name_LFMP_Chart == name);
        }

        public void SetPaymentAllocationType(EPaymentAllocationType newPaymentAllocationType, bool forceRedistribute = false)
        {
            // Re-selecting the current type does nothing unless forced. A non-split type only
            // records the new value, because GetPayments then returns an empty list.
            if (forceRedistribute || PaymentAllocationType != newPaymentAllocationType)
            {
                PaymentAllocationType = newPaymentAllocationType;

                if (PaymentAllocationType.IsSplitType())
                {
                    // On the first switch to a split type, new logic is created and its provider
                    // data initialized for the current link, guarantor and payment id. Later
                    // switches reuse the logic and reinitialize it for the new type.
                    if (splitLogic == null)
                    {
                        splitLogic = new SplitPayment.SplitPayBusinessLogic(FamilyMembers)
                        {
                            AutoAllocateToInactiveProvider = this.AutoAllocateToInactiveProvider
                        };
                        SplitLogic.InitializeProvPaymentData(PaymentAllocationType, _basePayment.PatientPaymentLink, _basePayment.GuarantorId, true, _basePayment.PaymentId);
                    }
                    else
                    {
                        SplitLogic.AutoAllocateToInactiveProvider = this.AutoAllocateToInactiveProvider;
                        ReInitializeData(PaymentAllocationType);
                    }

                    // Every split selection ends with the whole payment amount being redistributed
                    // across the rebuilt rows, which also raises SplitPaymentChangedEvent.
                    RedistributeAmounts(GetPayments(), GetPaymentAmount());
                }
            }
        }

        public void SetPaymentSplitMethod(EPaymentSplitMethod newPaymentSplitMethod)
        {
            // Setting the same method again does nothing. A new method redistributes amounts only
            // when a split type is active.
            if (newPaymentSplitMethod != PaymentSplitMethod)
            {
                PaymentSplitMethod = newPaymentSplitMethod;

                if (PaymentAllocationType != EPaymentAllocationType.Undefined && PaymentAllocationType.IsSplitType())
                {
                    RedistributeAmounts(GetPayments(), GetPaymentAmount());
                }
            }
        }

        public void SetIsAutoAllocateToInactiveProviderEnabled(bool isEnabled)
        {
            // Goes through the SplitLogic getter, which creates the logic object if it does not
            // exist yet.
            SplitLogic.AutoAllocateToInactiveProvider = isEnabled;
        }

        /// <summary>
        /// The base payment stores a negative amount, so this returns its magnitude: -80 gives 80.
        /// With no base payment it returns 0.
        /// </summary>
        public decimal GetPaymentAmount()
        {
            if (_basePayment == null)
            {
                return 0.0M;
            }

            return Math.Abs(_basePayment.Amount);
        }

        public bool IsPaymentValid(decimal payment)
        {
            // Checks one row amount against the whole payment, not the rows' total. For a stored
            // amount of -100, both 0 and 100 pass and 100.01 fails.
            return payment >= 0.0M && payment <= Math.Abs(_basePayment.Amount);
        }

        public bool TrySetAmount(IPaymentDisplayData payment, decimal newAmount)
        {
            if (IsPaymentValid(newAmount))
            {
                // The row is changed in place, so the cached split list reflects the new amount
                // when the event reads it.
                payment.Amount = newAmount;
                FireSplitPaymentChangedEvent();
                return true;
            }

            return false;
        }

        public void ChangePaymentAmount(decimal newAmount)
        {
            if (_basePayment != null)
            {
                // Stored as a negative, whatever sign is passed in.
                _basePayment.Amount = Math.Abs(newAmount) * -1;
            }

            if (PaymentAllocationType.IsSplitType())
            {
                // newAmount is passed on exactly as given, not as its absolute value.
                RedistributeAmounts(GetPayments(), newAmount);
            }
        }

        /// <summary>
        /// Writes all payments currently being managed by this manager, according to
        /// the currently selected allocation type and any data entered by the user on the UI that would
        /// be fed into this manager
        /// </summary>
        public bool WritePayments()
        {
            // Non-card path: no receipt or patient data, and the record is not marked as a card
            // payment.
            return WritePayments(null, null, false, string.Empty, string.Empty);
        }

        public bool WritePayments(CreditCardReceipt creditCardReceipt, PatientData patient)
        {
            // Card path: the payment is marked as a card payment and dated by the receipt's
            // transaction time.
            return WritePayments(creditCardReceipt, patient, true, string.Empty, string.Empty);
        }

        public bool WriteOnlinePayments(CreditCardReceipt creditCardReceipt, PatientData patient, string submissionId, string referenceId)
        {
            return WritePayments(creditCardReceipt, patient, true, submissionId, referenceId);
        }

        private List<IPaymentDisplayData> GetPayments()
        {
            // Non-split types get a fresh empty list on each call, so rows added to it are not
            // kept.
            if (!PaymentAllocationType.IsSplitType() || PaymentAllocationType == EPaymentAllocationType.Undefined)
            {
                return new List<IPaymentDisplayData>();
            }

            if (_payments == null)
            {
                // Filled once per initialization; ReInitializeData clears it so the next call asks
                // the logic object again.
                _payments = SplitLogic.GetPayments();
            }

            return _payments;
        }

        /// <summary>
        /// Rows left at 0 are dropped here, so they never become records when written.
        /// </summary>
        public List<IPaymentDisplayData> GetNonZeroPayments()
        {
            List<IPaymentDisplayData> toReturn = new List<IPaymentDisplayData>();

            foreach (IPaymentDisplayData current in GetPayments())
            {
                if (current.Amount != 0.0M)
                {
                    toReturn.Add(current);
                }
            }

            return toReturn;
        }

        public IPaymentDisplayData AddNewPayment(IProviderDisplayData provider, IPatientDisplayData patient)
        {
            // Rows are unique per patient and provider pair. Asking again for an existing pair
            // returns that row unchanged and raises no event.
            IPaymentDisplayData alreadyExists = GetPayments().FirstOrDefault(p => p.PatientId == patient.ID && p.ProviderId == provider.ID);
            if (alreadyExists == null)
            {
                // New rows start at zero and join the cached list, so they count toward
                // GetRemainingAmount straight away.
                IPaymentDisplayData toAdd = SplitLogic.CreateNewPaymentDisplayData(provider, patient, 0.0m, 0.0m);
                GetPayments().Add(toAdd);
                FireSplitPaymentChangedEvent();

                alreadyExists = toAdd;
            }

            return alreadyExists;
        }

        public decimal GetRemainingAmount()
        {
            decimal totalExistingAmount;
            totalExistingAmount = 0.00M;
            foreach (var p in GetPayments())
            {
                totalExistingAmount = totalExistingAmount + p.Amount;
            }
            // The total is rounded to cents before subtracting, so rows of 33.333 three times
            // (99.999) round to 100.00 and leave 0 remaining on a payment of 100.
            totalExistingAmount = Math.Round(totalExistingAmount, 2);
            return GetPaymentAmount() - totalExistingAmount;
        }

        public void RedistributeAmounts(IEnumerable<IPaymentDisplayData> payments, decimal amount)
        {
            if (payments == null)
            {
                throw new ArgumentNullException("payments");
            }

            // The logic receives both the cached list and the given collection. When nothing is
            // cached yet no amounts change, but the event still fires.
            if (_payments != null)
            {
                SplitLogic.SetSplitPayAmounts(PaymentSplitMethod, amount, _payments, payments);
            }
            FireSplitPaymentChangedEvent();
        }

        public void RedistributeAmounts()
        {
            RedistributeAmounts(Payments, GetPaymentAmount());
        }

        public void ReInitializeData(EPaymentAllocationType newAllocationType)
        {
            if (_payments != null)
            {
                // Dropping the cache makes the next GetPayments call read the rows the logic
                // builds during initialization.
                _payments.Clear();
                _payments = null;
            }

            SplitLogic.InitializeProvPaymentData(newAllocationType, _basePayment.PatientPaymentLink, _basePayment.GuarantorId, true, _basePayment.PaymentId);
        }

        public void FireSplitPaymentChangedEvent()
        {
            // Listeners receive the GetPayments list, so raising the event can itself fill the
            // cache.
            SplitPaymentChangedEvent?.Invoke(GetPayments());
        }

        public bool DeletePayment()
        {
            bool success = false;
            // Payments never stored cannot be deleted, so this returns false for them.
            if (!IsNewPayment)
            {
                // With the "Totals" feature on, the delete goes through the path that logs a
                // stored procedure and passes the logged-in user id.
                if (FeatureFlipperHelper.IsFeatureEnabled("Totals"))
                {
                    log.Info("Deleting Payment with stored procedure");
                    success = _basePayment.Delete(null, true, Rallato.Shared.Legacy.Password.GetLoggedUserId());
                }
                else
                {
                    success = _basePayment.Delete(null, false);
                }

                if (success)
                {
                    // On success one row describing the deleted payment replaces any earlier
                    // results, for later retrieval by GetLastModifiedPayments.
                    ITransactionPatient selectedPatient = FindFamilyMemberByPatientId(ApplyToSpecificPatient);
                    _lastDbOperation = EPaymentDBOperation.Deleted;
                    _lastDBPaymentRecords.Clear();
                    _lastDBPaymentRecords.Add(new BatchPaymentData(PaymentDate, ProviderId, selectedPatient?.Name_AttachmentNode, _basePayment.Amount, _basePayment.PaymentId, CheckNumber));
                }
            }

            return success;
        }

        public EPaymentDBOperation GetLastModifiedPayments(out List<IBatchPaymentData> items)
        {
            // Callers get a copy of the stored rows, which is empty while no operation has been
            // recorded.
            items = new List<IBatchPaymentData>();

            if (_lastDbOperation != EPaymentDBOperation.NoDBOperationApplied)
            {
                items.AddRange(_lastDBPaymentRecords);
            }

            return _lastDbOperation;
        }

        private void RemoveInactiveProviderFlags(List<IPaymentDisplayData> nonZeroPayments)
        {
            foreach (IPaymentDisplayData current in nonZeroPayments)
            {
                // A provider id containing "<I>" loses its first three characters: "<I>DR1"
                // becomes "DR1". The rows are the cached objects themselves, so the cache changes
                // too.
                if (current.ProviderId.Contains("<I>"))
                {
                    current.ProviderId = current.ProviderId.Substring(3);
                }
            }
        }

        private void LoadPaymentAgreeRecord()
        {
            if (_originalPayment != null)
            {
                // Looks up the agreement by the snapshot's guarantor. A PAID of 0 means nothing
                // was found, and null is stored so that HasPaymentAgreement reports false.
                PaymentAgreement = new PaymentAgreement(_originalPayment.GuarantorId);
                if (PaymentAgreement.PAID == 0)
                {
                    PaymentAgreement = null;
                }
            }
        }
        
        private bool WriteSplitPaymentAudit(Rallato.Persist.Core.Connection con)
        {
            bool success = false;
            try
            {
                // The audit line is date, guarantor name padded to 33 characters, payment type
                // padded to 32, the negative total with two decimals, then "[SPLIT]".
                string name = Guarantor.Name_LFM;
                if (name.Length > 32)
                {
                    name = name.Substring(0, 32);
                }

                name = name.PadRight(AuditNamePadLength);

                string paymentType = PaymentTypeProvider.FindById((byte)PaymentType).Description;
                string auditString = string.Format("{0} {1}{2}{3:0.00} [SPLIT]",
                    _basePayment.Date.ToShortDateString(),
                    name,
                    paymentType.PadRight(32),
                    -1 * GetPaymentAmount());

                success = con.WriteAuditLog((int)Rallato.Common.EAuditType.AuditTypePayment, auditString, " ", false); // Finance audit
            }
            catch (Exception e)
            {
                Console.Write("There was an error writing the audit log" + e.Message);
            }

            return success;
        }

        public void CleanMemory()
        {
            // The SplitLogic getter creates the logic object if none exists, so this call always
            // reaches a logic instance.
            if (SplitLogic != null)
            {
                SplitLogic.CleanMemory();
            }
        }

        public void Dispose()
        {
            if (SplitLogic != null)
            {
                SplitLogic.Dispose();
            }

            PaymentTypeProvider = null;
            // After this, members that read the base payment or the payment type provider without
            // a null check can no longer be used.
            _basePayment = null;
            _originalPayment = null;
            PaymentAgreement = null;

            if (_lastDBPaymentRecords != null)
            {
                _lastDBPaymentRecords.Clear();
                _lastDBPaymentRecords = null;
            }

            if (_payments != null)
            {
                _payments.Clear();
                _payments = null;
            }
        }       
        #region WritePayments region

        /// <summary>
        /// Runs the write inside one transaction: choose single or split writing, then link the
        /// card receipt when the write succeeded. The outcome decides between commit and rollback.
        /// </summary>
        protected virtual bool WritePayments(CreditCardReceipt creditCardReceipt, PatientData patient, bool isDorroRix, string submissionId, string referenceId)
        {
            bool successful = false;
            if (isDorroRix)
            {
                // The card flag and receipt date are set before writing, so they are stored on the
                // record and copied into every split clone.
                _basePayment.IsDorroRix = true;
                _basePayment.Date = creditCardReceipt.TransactionDateTime;
            }
            // Inactive-provider markers are stripped from the rows before they are written.
            List<IPaymentDisplayData> nonZeroPayments = GetNonZeroPayments();
            RemoveInactiveProviderFlags(nonZeroPayments);

            Rallato.Persist.Core.Manager manager = new Rallato.Persist.Core.Manager();
            Rallato.Persist.Core.Connection con = null;

            // Captured before any write, so receipt linking can tell whether this began as an
            // already stored payment.
            int initialPaymentId = _basePayment.PaymentId;

            try
            {
                con = manager.CreateConnection();
                con.Open();
                con.BeginTransaction();

                // Non-split types, or a split with exactly one non-zero row, write a single
                // record. Several rows are written only when they add up exactly to the payment:
                // 60 and 40 for 100 pass, while 60 and 30 fall through and make the write fail.
                if (!PaymentAllocationType.IsSplitType() || nonZeroPayments.Count == 1)
                {
                    successful = WriteSinglePayment(nonZeroPayments, con);
                }
                else if (GetRemainingAmount() == 0.0M)
                {
                    successful = WriteSplitPayments(nonZeroPayments, con);
                }
                else
                {
                    successful = false;
                }

                if (successful)
                {
                    // Runs only after a successful write and may turn the result false, which then
                    // rolls back the payment rows as well.
                    successful = UpdateReceiptPaymentLinkInformation(creditCardReceipt, patient, isDorroRix, submissionId, referenceId, successful, con, initialPaymentId);
                }
            }
            catch (Exception e)
            {
                log.Error("Error writing payments ", e);
                successful = false;
            }
            finally
            {
                if (con != null)
                {
                    // Commit happens only on full success; any failure or exception rolls back
                    // everything written on this connection.
                    if (successful)
                    {
                        con.Commit();
                    }
                    else
                    {
                        con.Rollback();
                    }
                    con.Close();
                }
            }

            return successful;
        }

        /// <summary>
        /// With a receipt, the result becomes the outcome of writing that receipt and its links,
        /// and a patient id of 0 falls back to the guarantor. Without a receipt, an already stored
        /// card payment has its existing receipt linked to any newly created records.
        /// </summary>
        protected bool UpdateReceiptPaymentLinkInformation(
                CreditCardReceipt creditCardReceipt, 
                PatientData patient,
                bool isDorroRix,
                string submissionId,
                string referenceId, 
                bool isWriteSuccessful,
                Rallato.Persist.Common.IConnection con,
                int initialPaymentId)
        {
            if (creditCardReceipt != null)
            {
                int patientId = patient.PatientId == 0 ? _basePayment.GuarantorId : patient.PatientId;

                isWriteSuccessful = WriteReceiptData(creditCardReceipt, patientId, con);

                // A submission link is made only for card writes that have a submission id and
                // whose receipt was written.
                bool createSubmissionToPaymentLink = isDorroRix && !string.IsNullOrWhiteSpace(submissionId) && isWriteSuccessful;

                if (createSubmissionToPaymentLink)
                {
                    CreateSubmissionToPaymentLink(creditCardReceipt.Source, submissionId, referenceId);
                }
            }
            else if (initialPaymentId != 0 && _basePayment.IsDorroRix)
            {
                UpdateReceiptDataLinks(initialPaymentId, con);
            }

            return isWriteSuccessful;
        }

        private void CreateSubmissionToPaymentLink(SourceFieldType sourceFieldType, string submissionId, string referenceId)
        {
            // Failures are logged and not rethrown, so they never change the transaction result.
            // The data access call is not given the open connection.
            try
            {
                // Only statement (QuickBill) payments get a submission-to-payment link. Other
                // sources are silently skipped.
                var linkTypes = new[] { SourceFieldType.QuickBill, SourceFieldType.QuickBillEmail, SourceFieldType.QuickBillText, SourceFieldType.QuickBillMail };
                if (linkTypes.Contains(sourceFieldType) && !string.IsNullOrWhiteSpace(submissionId) && !string.IsNullOrWhiteSpace(referenceId))
                {
                    accountSubmissionsDao.CreatePaymentLink(submissionId, referenceId, _basePayment.PaymentId);
                }
            }
            catch (Exception ex)
            {
                log.Error($"Create link failed. SubmissionId:{submissionId}, ReferenceId:{referenceId}, PaymentId:{_basePayment.PaymentId}", ex);
            }
        }


        private bool WriteReceiptData(CreditCardReceipt creditCardReceipt, int patientId, Rallato.Persist.Common.IConnection con)
        {
            bool isWriteSuccessful = true;
            // A data access object assigned to the protected field is used if set; otherwise a new
            // one is created.
            CreditCardReceiptDao dao = _creditCardReceiptDao ?? new CreditCardReceiptDao();
            
            var dorroRixDataId = new DorroRixDataId(false) { PatientId = patientId };
            
            dao.Create(con, creditCardReceipt, dorroRixDataId);

            // A ReceiptId of 0 after Create means the receipt was not stored.
            if (dorroRixDataId.ReceiptId == 0)
            {
                log.Error("Unable to write Credit Card Receipt record");
                isWriteSuccessful = false;
            }
            else
            {
                // Links the receipt to every record written by this transaction. A failed link is
                // logged and marks the result false, but the remaining links are still attempted.
                foreach (int paymentId in _lastDBPaymentRecords.Select(p => p.PaymentDBId))
                {
                    if (!dao.CreateReceiptLinks(con, dorroRixDataId.ReceiptId, paymentId))
                    {
                        log.Warn("Unable to write one or more Receipt Links");
                        isWriteSuccessful = false;
                    }
                }
            }

            return isWriteSuccessful;
        }

        private void UpdateReceiptDataLinks(int initialPaymentId, Rallato.Persist.Common.IConnection con)
        {
            // Loads the receipt already attached to the payment id captured before the write.
            CreditCardReceiptRecord updatedPayment = CreditCardReceiptRecord.LoadFromPaymentId(initialPaymentId);
            CreditCardReceiptDao dao = new CreditCardReceiptDao();

            List<int> paymentIds = _lastDBPaymentRecords.Select(p => p.PaymentDBId).ToList();
            // The original record is already linked, so only new ids are added. Splitting stored
            // payment 500 into records 500, 731 and 732 links 731 and 732.
            paymentIds.Remove(initialPaymentId);

            foreach (int paymentId in paymentIds)
            {
                // Failures here are only logged and do not change the write result.
                if (!dao.CreateReceiptLinks(con, updatedPayment.CreditCardReceiptId, paymentId))
                {
                    log.Info($"Unable to write one or more Receipt Links [{paymentId}]");
                }
            }
        }

        /// <summary>
        /// Writes one record per non-zero row. For a stored payment the first row updates the
        /// existing record and later rows are inserted as new ones; for a new payment every row is
        /// inserted. The first failure stops the loop, and the caller then rolls back.
        /// </summary>
        private bool WriteSplitPayments(List<IPaymentDisplayData> nonZeroPayments, Rallato.Persist.Core.Connection con)
        {
            bool successful = false;
            List<IBatchPaymentData> paymentDataToStore = new List<IBatchPaymentData>();
            DateTime now = con.GetServerTime();
            if (WriteSplitPaymentAudit(con))
            {
                bool firstWrite = !IsNewPayment;
                foreach (IPaymentDisplayData displayData in nonZeroPayments)
                {
                    // Each row starts as a copy of the base record, so date, type, check and bank
                    // numbers and the card flag carry over. Only the amount, patient, provider and
                    // link are replaced.
                    PaymentRecord actualPaymentData = (PaymentRecord)_basePayment.Clone();

                    actualPaymentData.Amount = -1 * Math.Abs(displayData.Amount);
                    // Patient and guarantor both take the row's guarantor id; the individual
                    // patient is carried in PatientPaymentLink.
                    actualPaymentData.PatientId = actualPaymentData.GuarantorId = displayData.GuarantorId;
                    actualPaymentData.ProviderId = displayData.ProviderId;

                    if (PaymentAllocationType.IsFamilyAccountAllocation())
                    {
                        // Family-account allocation leaves every split record unlinked to a
                        // patient.
                        actualPaymentData.PatientPaymentLink = 0;
                    }
                    else
                    {
                        actualPaymentData.PatientPaymentLink = displayData.PatientId;
                    }

                    actualPaymentData.NoteText = _basePayment.NoteText;

                    if (IsNewPayment)
                    {
                        // Only new payments get a create date from the server clock; stored ones
                        // keep their original date.
                        actualPaymentData.CreateDate = now.Date;
                    }

                    if (firstWrite)
                    {
                        //Update the original payment to be one of the split payments
                        firstWrite = false;
                        // The existing record is updated rather than inserted, so its id is kept
                        // for the first row.
                        actualPaymentData.KeyValueChanged = false; //This is already added as an original so just update

                        if (FeatureFlipperHelper.IsFeatureEnabled("Totals"))
                        {
                            log.Info("Stored Procedure used to edit payment.");
                            successful = actualPaymentData.Update(con, true, Rallato.Shared.Legacy.Password.GetLoggedUserId());
                        }
                        else
                        {
                            successful = actualPaymentData.Update(con, false, "");
                        }
                    }
                    else
                    {
                        // A zeroed id forces a new record for each later row.
                        actualPaymentData.PaymentId = 0; //Make sure it's to be entered as a new record
                        successful = actualPaymentData.Insert(con);
                    }

                    if (!successful)
                    {
                        break;
                    }

                    paymentDataToStore.Add(new BatchPaymentData(
                                               actualPaymentData.Date,
                                               actualPaymentData.ProviderId,
                                               displayData.PatientName,
                                               actualPaymentData.Amount,
                                               actualPaymentData.PaymentId,
                                               actualPaymentData.CheckNumber));
                }
            }

            // The written rows are published only when every one succeeded. They feed
            // GetLastModifiedPayments and receipt linking.
            if (successful)
            {
                _lastDbOperation = EPaymentDBOperation.SplitPayments;
                _lastDBPaymentRecords.Clear();
                _lastDBPaymentRecords.AddRange(paymentDataToStore);
            }

            return successful;
        }

        /// <summary>
        /// Called for non-split types, where GetPayments is empty and the base record's own link
        /// and provider are kept, or for a split with exactly one non-zero row, whose patient and
        /// provider are copied onto the base record.
        /// </summary>
        private bool WriteSinglePayment(List<IPaymentDisplayData> nonZeroPayments, Rallato.Persist.Core.Connection con)
        {
            // Family-account allocation always clears the patient link, even when one row supplies
            // a patient.
            if (PaymentAllocationType.IsFamilyAccountAllocation())
            {
                _basePayment.PatientPaymentLink = 0;
            }
            else if (nonZeroPayments.Count == 1)
            {
                _basePayment.PatientPaymentLink = nonZeroPayments[0].PatientId;
            }

            if (PaymentAllocationType.IsSplitType())
            {
                _basePayment.ProviderId = nonZeroPayments[0].ProviderId;
            }

            bool successful;
            // New records are inserted. Stored ones are updated, through the stored-procedure path
            // with the logged-in user id when the "Totals" feature is on.
            if (IsNewPayment)
            {
                successful = _basePayment.Insert(con);
            }
            else if (FeatureFlipperHelper.IsFeatureEnabled("Totals"))
            {
                log.Info("Stored Procedure used to edit payment.");
                successful = _basePayment.Update(con, true, Rallato.Shared.Legacy.Password.GetLoggedUserId());
            }
            else
            {
                successful = _basePayment.Update(con, false, "");
            }

            if (successful)
            {
                // The patient name is looked up for the result row. A patient missing from the
                // family list leaves the name null.
                ITransactionPatient selectedPatient = FindFamilyMemberByPatientId(ApplyToSpecificPatient);
                _lastDbOperation = EPaymentDBOperation.SignalPaymentWrite;
                _lastDBPaymentRecords.Clear();
                _lastDBPaymentRecords.Add(new BatchPaymentData(
                                              PaymentDate,
                                              ProviderId,
                                              selectedPatient != null
                                                  ? selectedPatient.Name_AttachmentNode
                                                  : null,
                                              _basePayment.Amount,
                                              _basePayment.PaymentId,
                                              CheckNumber));
            }

            return successful;
        }
        #endregion WritePayments region

        #region Internal_Helper_Functions

        private ITransactionPatient FindFamilyMemberByPatientId(int patientId)
        {
            // Returns null when the id is not among the loaded family members.
            return FamilyMembers.FirstOrDefault(p => p.PatientId == patientId);
        }

        private void LoadFamilyMembersForPatient(Patient patient)
        {
            if (patient != null)
            {
                // Copies the family list into a new list. A null patient leaves the current list
                // as it is.
                _familyMembers = new List<Patient>(patient.FamilyList);
            }
        }

        #endregion
    }
}
