namespace Rallato.AccountAPI.Payments.Batch
{
    using System.Linq;
    using Rallato.AccountAPI.Payments.Batch.Presenters;
    using Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment;
    using Rallato.Common.Claims;
    using Rallato.Common.Finance;
    using Rallato.Common.Security;
    using Rallato.Controls.Core;
    using Rallato.Controls.Core.DataProviders;
    using Rallato.Persist.Common;
    using FeatureFlipper.Interfaces;
    using Brivino.Pos.Core.Ledger;
    using Brivino.Pos.Core.Main;
    using Brivino.Pos.Core.Settings;
    using Brivino.Pos.Entities;
    using Pelnero.Common.Entities;
    using Pelnero.Common.DataAccess;

    /// <summary>
    /// The view model for the BatchInsurancePaymentView.
    /// </summary>
    public class BatchInsurancePaymentViewModel
    {
        private readonly IPaymentManager _paymentManager;
        private readonly IFeatureFlipperController _featureFlipperController;
        private readonly IOptionsDao _optionsDao;
        private readonly IPayFeatureDao _payFeatureDao;
        private readonly IBatchInsuranceWarningPresenter _warningPresenter;
        private BatchPaymentEnums _selectedPaymentType;

        /// <summary>
        /// Credit card text.
        /// </summary>
        public const string CreditCardText = "Last 4 of &Card";

        /// <summary>
        /// Check payment text.
        /// </summary>
        public const string CheckPaymentText = "&Check #";

        /// <summary>
        /// Bank number label text.
        /// </summary>
        private const string BankNumberLabelText = "&Bank/Branch #";

        /// <summary>
        /// Bank number card description text.
        /// </summary>
        private const string BankNumberCardDescription = "Card Desc&ription";

        /// <summary>
        /// The check payment control default width.
        /// </summary>
        public const int CheckPaymentControlDefaultWidth = 139;

        /// <summary>
        /// The check payment control small width.
        /// It is used in some cases where the pelnero pay warning icon and
        /// the Process Card button are visible.
        /// </summary>
        public const int CheckPaymentControlSmallWidth = 47;
        
        /// <summary>
        /// Gets or sets the payment view.
        /// </summary>
        public IPaymentView PaymentView { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchInsurancePaymentViewModel"/> class.
        /// </summary>
        /// <param name="paymentManager">The payment manager.</param>
        /// <param name="featureFlipperController">The feature flipper controller.</param>
        /// <param name="optionsDao">The options dao.</param>
        /// <param name="payFeatureService">The payfeature Service.</param>
        /// <param name="warningPresenter">The warning presenter.</param>
        public BatchInsurancePaymentViewModel(IPaymentManager paymentManager, IFeatureFlipperController featureFlipperController, 
            IOptionsDao optionsDao, IPayFeatureDao payFeatureService, IBatchInsuranceWarningPresenter warningPresenter)
        {
            this._optionsDao = optionsDao;
            this._payFeatureDao = payFeatureService;
            this._warningPresenter = warningPresenter;
            this._paymentManager = paymentManager;
            this._featureFlipperController = featureFlipperController;
        }

        /// <summary>
        /// Gets a value indicating whether the credit card is selected.
        /// </summary>
        public bool CreditCardSelected => this.SelectedPaymentType == BatchPaymentEnums.CreditCardPayment;

        /// <summary>
        /// Gets the type of payment text.
        /// The name of the textbox label.
        /// </summary>
        public string TypeOfPaymentText => !this.CreditCardSelected ? CheckPaymentText : CreditCardText;

        /// <summary>
        /// Gets or sets the type of the selected payment and the accompanying current and computation payment type.
        /// </summary>
        public BatchPaymentEnums SelectedPaymentType
        {
            // Read the backing field directly so the getter never recomputes the derived payment
            // types.
            get
            {
                return this._selectedPaymentType;
            }

            set
            {
                // Store the selection first: ProcessCardVisible reads CreditCardSelected, which
                // reads this field, so the card case below depends on it already being set.
                this._selectedPaymentType = value;

                // Only the three listed values change CurrentPaymentType; any other value leaves
                // the previous type in place.
                switch (value)
                {
                    case BatchPaymentEnums.CheckPayment:
                        this.CurrentPaymentType = EPaymentType.CheckPayment;
                        break;
                    case BatchPaymentEnums.ElectronicPayment:
                        this.CurrentPaymentType = EPaymentType.InsurancePayment;
                        break;
                    case BatchPaymentEnums.CreditCardPayment:
                        // The integrated card type is chosen only when the Process Card button is
                        // shown, which needs the database feature flag, the activated pay option
                        // and an available pay feature. Otherwise the card is recorded as a plain
                        // credit card payment.
                        this.CurrentPaymentType = this.ProcessCardVisible ? EPaymentType.InsurancePayCreditCardPayment : EPaymentType.CreditCardPayment;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the bank number text.
        /// </summary>
        public string BankNumberText => !this.CreditCardSelected ? BankNumberLabelText : BankNumberCardDescription;

        /// <summary>
        /// Gets or sets the last four digits of the credit card number.
        /// </summary>
        public static string Last4OfCreditCard { get; set; } = string.Empty;

        /// <summary>
        /// Gets a value indicating whether the last 4 digits of credit card is displayed.
        /// </summary>
        public bool DisplayCreditCardLast4 => this.CreditCardSelected;

        /// <summary>
        /// Gets the width of the check payment control.
        /// </summary>
        public int CheckPaymentControlWidth =>
            (!this.CreditCardSelected ||
             !this.FeatureFlipperEnabled ||
             !this._optionsDao.IsDorroRixActivated ||
             !this._payFeatureDao.IsPayFeatureAvailable())
                ?
                CheckPaymentControlDefaultWidth
                : CheckPaymentControlSmallWidth;
        
        /// <summary>
        /// Gets or sets the total payment amount.
        /// </summary>
        public decimal TotalPaymentAmount { get; set; }

        /// <summary>
        /// Gets or sets the type of the current payment.
        /// </summary>
        public EPaymentType CurrentPaymentType { get; set; }

        /// <summary>
        /// Gets a value indicating whether the process card is visible.
        /// </summary>
        public bool ProcessCardVisible =>
            this.FeatureFlipperEnabled && this.CreditCardSelected &&
            this._optionsDao.IsDorroRixActivated && this._payFeatureDao.IsPayFeatureAvailable();

        /// <summary>
        /// Gets a value indicating whether the process card is enabled.
        /// </summary>
        public bool ProcessCardEnabled => this.TotalPaymentAmount > 0.0M && this.InsuranceCarrier != null;

        /// <summary>
        /// Gets the process card button's tooltip text.
        /// </summary>
        public string ProcessCardTooltipText => this.ProcessCardEnabled ? string.Empty : "Amount must be greater than $0.00";

        /// <summary>
        /// Gets a value indicating whether the feature flipper setting is enabled.
        /// </summary>
        public bool FeatureFlipperEnabled
        {
            get
            {
                // The feature is switched on or off per database by this flag name, so renaming
                // the string turns the card processing path off everywhere.
                return this._featureFlipperController
                    .IsDatabaseFeatureEnabled("InsurancePayFeature");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the insurance pay warning icon is visible.
        /// </summary>
        public bool InsurancePayWarningIconVisible => this._optionsDao.IsDorroRixActivated && !this._payFeatureDao.IsPayFeatureAvailable() && this.CreditCardSelected;

        /// <summary>
        /// Gets or sets the insurance carrier.
        /// </summary>
        public IInsuranceCarrier InsuranceCarrier { get; set; }
        
        /// <summary>
        /// Processes the credit card with the payment amount.
        /// </summary>
        /// <returns>The transaction status.</returns>
        public TransactionResultType ProcessCard()
        {
            // A fresh use case is built for every call, so no transaction state carries over
            // between card charges.
            PostCreditCardTransactionUseCase useCase = new PostCreditCardTransactionUseCase(this._paymentManager);
            // InsuranceCarrier must be set before this call, because its name and id are read
            // without a null check. ProcessCardEnabled only guards the button, not this method.
            return ProcessCreditCardPaymentController.Factory.Make(useCase, this.PaymentView)
                .Execute(
                    new TransactionRequest
                        {
                            Amount = this.TotalPaymentAmount,
                            DoManualCardEntry = true,
                            TransactionType = TransactionType.Charge,
                            NamedReceiptEntityData = new InsuranceCarrierData
                                                         {
                                                             InsuranceCarrierName = this.InsuranceCarrier.CompanyName
                                                         },
                            DataId = new InsurancePayDataId
                                         {
                                                CarrierId = this.InsuranceCarrier.CarrierId
                                         }
                        });
        }
        
        /// <summary>
        /// Handles the insurance pay warning click.
        /// </summary>
        public void HandleInsurancePayWarningClick()
        {
            // Whether the pay option changes after the warning is decided by the presenter from
            // the dialog result.
            this._warningPresenter.ShowWarning();
        }

        /// <summary>
        /// Gets the type of the payment.
        /// </summary>
        /// <returns>The payment type.</returns>
        public byte GetPaymentType()
        {
            // The byte value of the enum member is what gets stored, so reordering or renumbering
            // EPaymentType changes the persisted data.
            return (byte)this.CurrentPaymentType;
        }

    }

    /// <summary>
    /// Defines a named receipt type with insurance carrier name.
    /// </summary>
    public class InsuranceCarrierData : NamedReceiptBase
    {
        /// <summary>
        /// Gets or sets the insurance carrier name.
        /// </summary>
        public string InsuranceCarrierName { get; set; }

        /// <summary>
        /// Gets the insurance carrier name from this instance.
        /// </summary>
        /// <returns>The insurance carrier name.</returns>
        public override string GetName()
        {
            return this.InsuranceCarrierName;
        }
    }

    /// <summary>
    /// THe load claims shared information.
    /// </summary>
    public class LoadClaimsSharedInfo
    {
        /// <summary>
        /// Gets or sets a value indicating whether the insurance carrier will be included in claim data.
        /// </summary>
        public bool IncludeInsCarrierInClaimData { get; set; }

        /// <summary>
        /// Gets or sets the current insurance.
        /// </summary>
        public Rallato.POAssist.InsuranceCarrier CurrentInsurance { get; set; }
    }
}
