/*
 * Drives a modal dialog that shows, creates, clears and prints a guarantor's payment agreement,
 * together with the guarantor's aging balances, billing type and an optional saved credit card.
 * The static Launch methods check the id or patient and the user's permission, then build the form
 * around a PaymentAgreement. The constructor loads the aging record, subtracts family insurance
 * estimates from the aged total to seed the agreed amount, picks a BillingInfoState and fills the
 * controls. While the user edits, leave and change handlers recompute either the payment amount or
 * the payment count from whichever of the two was changed last; the bIsChanging flag stops
 * programmatic updates from feeding back into those handlers. OK adds a new agreement through
 * DbAdd, pushes billing type or initial balance edits through stored procedures or the native
 * DTXUTIL_PmtAgreement_UpdateAgingBalFwd call, and saves a changed card token.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Rallato.AccountAPI.PaymentAgreement.Business;
using Rallato.AccountAPI.PaymentAgreements.Business;
using Rallato.AccountAPI.PaymentAgreements.Forms;
using Rallato.AccountAPI.Payment.Standard_and_Split.Business;

using Rallato.Common;
using Rallato.Common.Finance;
using Rallato.Common.Progress;
using Rallato.Common.Security;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.POAssist;
using Rallato.POAssist.Finance;
using Rallato.PORep;
using Rallato.PORep.Finance;
using Rallato.PORep.Misc;
using Rallato.PORep.Progress;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Pelnero.DorroRix.DataAccess;

using InsEstimator;

using FeatuerFlipperHelper;

#endregion

namespace Rallato.AccountAPI.PaymentAgreements.Forms
{
	using PaymentAgreement = Rallato.POAssist.Finance.PaymentAgreement;

	/// <summary>
	/// Displays and allows editing of payment agreement information for a specific patient or guarantor (the database key to a specific
	/// guarantor is the id of the guarantor's root patient, normally).
	/// </summary>
	public class ViewCreatePaymentAgreement : System.Windows.Forms.Form
	{
        #region Constants

        /// <summary>
        /// File name of the native library that both DllImport declarations below bind to; it is
        /// loaded on the first call into either function, from Print or OK.
        /// </summary>
        internal const string DTXUTILS = "RallatoUtils_Dll.dll";

		#endregion
		
		#region Private Member Variables

		/// <summary>
		/// The agreement being shown or built. Clear replaces it with a fresh PaymentAgreement for
		/// the same patient, so no other field should keep a reference to the old instance.
		/// </summary>
		private PaymentAgreement			_rec;
		/// <summary>
		/// Set while code fills controls, so that SetPaymentFields, the count handler and
		/// CalculatePaymentAmountOrCount skip recalculation. The calc methods save and restore it
		/// instead of clearing it, so a nested call keeps the outer setting.
		/// </summary>
		private bool						bIsChanging;
		/// <summary>
		/// Guarantor's aging buckets, last payment and billing type. Loaded in the constructor and
		/// reloaded after a payment or when OK applies a billing type change; EditLastPmtBtn passes
		/// it by ref to InitialBalances for editing.
		/// </summary>
		private AgingRecord					_agingRec;
		/// <summary>
		/// Assigned only when the guarantor's sole procedure is a financial balance-forward entry,
		/// the same case that sets ChangeBoth.
		/// </summary>
		private ProcedureRecord				_balFwd;
		/// <summary>
		/// True when the dialog opened on an agreement with PAID 0 or after Clear. It decides
		/// whether OK calls DbAdd and which heading CopyAgreementBtn writes into the note.
		/// </summary>
		private bool						bIsNewPA;
		/// <summary>
		/// Either this or bPaymentMade makes Cancel return OK, so the caller still learns that
		/// stored data changed.
		/// </summary>
		private bool						bWasCleared;
		/// <summary>
		/// Set only after the payment dialog returns non-zero.
		/// </summary>
		private bool						bPaymentMade;
		/// <summary>
		/// Aged total minus family insurance estimates, floored at zero. OK compares the entered
		/// balance with it to detect a new agreement the user never touched.
		/// </summary>
		private decimal						initialPmtAgBalance;
		/// <summary>
		/// None means the guarantor has charges beyond a lone balance-forward entry. Any other
		/// value shows the Edit button for initial balances and hides Enter Payment.
		/// </summary>
		private BillingInfoState			_billingState;
        /// <summary>
        /// Starts empty and is replaced by the full list in PopulateBillingTypes.
        /// </summary>
        private EntityCollection<DefBillingTypeRecord> _billingTypes = EntityCollection<DefBillingTypeRecord>.EmptyCollection();
        /// <summary>
        /// Filled by paymentAgreementUseCase.Execute; DisplaySavedCards and SavedCards are only
        /// meaningful after that call.
        /// </summary>
        private IPaymentAgreementPresenter  paymentAgreementPresenter;
        private PaymentAgreementUseCase     paymentAgreementUseCase;
        /// <summary>
        /// Key of the trailing "Add Card..." entry; selecting an item with this key opens the
        /// add-card flow instead of choosing a card.
        /// </summary>
        private readonly int                addCardId = -1;
		/// <summary>
		/// Caption prefix; the constructor appends the patient's name.
		/// </summary>
		private string						ViewPATitleString = "Billing / Payment Agreement Information - ";

		/// <summary>
		/// Guarantor's standing at load: AllNew when no aging record exists, ChangeAging when there
		/// is an aging record but no procedures, ChangeBoth when the only procedure is a financial
		/// balance-forward, and None otherwise.
		/// </summary>
		private enum BillingInfoState
		{
			None,
			AllNew,
			ChangeAging,
			ChangeBoth
		}

        // this logic keeps track of the data we set the payment agreement amount and the payment count
		// if they set the payment count we set the payment amount.  if they set the payment amount we set the payment count
		// I thought this was more flexible than RALLATO1
		private enum PADataLastChanged
		{
			PaymentCount,
			PaymentAmount,
			/// <summary>
			/// None is the starting value, and SetPaymentFields and CalculatePaymentAmountOrCount
			/// treat it the same as PaymentCount, deriving the amount.
			/// </summary>
			None										// undefined
		}

		/// <summary>
		/// Result of SetPaymentCount; MaxPaymentExceeded means the computed count went over 400 and
		/// the count control was set to 0.
		/// </summary>
		private enum SetPaymentCount_Error
		{
			Success,
			MaxPaymentExceeded
		}
        
		/// <summary>
		/// Tracks which of amount or count the user touched last; starts as None.
		/// </summary>
		private PADataLastChanged					dataLastChanged					= PADataLastChanged.None;
        /// <summary>
        /// Payment amount captured on focus entry and compared on leave, to tell a real edit from
        /// tabbing through.
        /// </summary>
        private decimal								_pmtAmtOnEnter;
        /// <summary>
        /// This and the three fields below hold the late charge values stashed by
        /// EnableLateChargeControls(false) and put back by EnableLateChargeControls(true).
        /// </summary>
        private decimal                             _LateChgRateSave;
		private int									_GraceSave;
		/// <summary>
		/// The constructor's first EnableLateChargeControls(false) overwrites this initial value
		/// with the control's current value before it is ever read.
		/// </summary>
		private decimal                             _MinLateChgSave					= 0.01M;
        private decimal                             _MinLateChgBalSave;
		/// <summary>
		/// True when the chosen billing type differs from _initialBillingType; maintained by
		/// BillingTypeCB_SelectedIndexChanged.
		/// </summary>
		private bool								_billingTypeChanged;
		/// <summary>
		/// Set once InitialBalances returns OK; OK then writes the edited aging buckets.
		/// </summary>
		private bool								_initialBalanceChanged;
        /// <summary>
        /// Billing type from the aging record at load, used as the baseline for
        /// _billingTypeChanged.
        /// </summary>
        private byte								_initialBillingType;

        private bool                                _bChangingProgrammatically; // Used to change our Late Charge controls values without changing the enabled state of them.

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox IntervalCB;
        private Rallato.Controls.Core.Text.DecimalControl AnnualFinChargeDecimalControl;
        private System.Windows.Forms.CheckBox LateChargeChkB;
        private Rallato.Controls.Core.Text.DecimalControl TotalAgreedAmtDecimalControl;
        private Rallato.Controls.Core.Text.DecimalControl PmtAmtDecimalControl;
        private Rallato.Controls.RallatoDateTimePicker FirstPmtDueDTP;
        private System.Windows.Forms.Button ClearBtn;
        private System.Windows.Forms.Button OKBtn;
        private System.Windows.Forms.Button CancelBtn;
        private Rallato.Controls.Core.Text.DecimalControl MinBalanceDecimalControl;
        private Rallato.Controls.Core.Text.DecimalControl MinLateChargeDecimalControl;
        private Rallato.Controls.Core.Text.DecimalControl LateChargeRateDecimalControl;
        private System.Windows.Forms.Label MinBalanceLbl;
        private System.Windows.Forms.Label MinLateChargeLbl;
        private System.Windows.Forms.Label GracePeriodLbl;
        private System.Windows.Forms.Label LateChargeRateLbl;
        private Rallato.Controls.RallatoDateTimePicker AgreementDateDTP;
        private Rallato.AccountAPI.PaymentAgreements.Controls.PaymentAgreementInfoCtrl PAInfoCtrl;
        private System.Windows.Forms.Button TermsBtn;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button GuarNotesBtn;
        private System.Windows.Forms.Button AgreementNotesBtn;
        private Rallato.AccountAPI.PaymentAgreements.Controls.BalanceInfoCtrl BalanceInfoCtrl;
        private System.Windows.Forms.TextBox LastPmtTB;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox BillingTypeCB;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button EditLastPmtBtn;
        /// <summary>
        /// The designer limits this to 400. PopulateFields lifts the maximum so stored counts load,
        /// and ChangeDlgForNew sets it back to 400.
        /// </summary>
        private System.Windows.Forms.NumericUpDown PaymentCountUpDown;
        private System.Windows.Forms.NumericUpDown GracePeriodUpDown;
        private System.Windows.Forms.Button CopyAgreementBtn;
        private System.Windows.Forms.Button EnterPaymentBtn;
        private System.Windows.Forms.Button PrintBtn;
        private System.Windows.Forms.Label creditCardLabel;
        /// <summary>
        /// Holds CustomComboBoxItem entries whose Key is a credit card token id, or 0 for None, or
        /// addCardId.
        /// </summary>
        private Brivino.Pos.Gui.WinForms.Controls.ComboBoxCustom savedCardsComboBox;
        private Rallato.Controls.Core.Misc.RallatoErrorProvider creditCardErrorIcon;

        #endregion

        #region Public Properties

		#endregion
        
		#region Defintions

		// DLL calls
		[StructLayout(LayoutKind.Sequential, Pack=1)]
		public class PaymentAgreementPrintInfo
		{
			/// <summary>
			/// Sequential layout with 1-byte packing and only int fields, so the field order here
			/// must match what the native print routine reads.
			/// </summary>
			public int					AgreementId;
			public int					GuarId;
			/// <summary>
			/// Dates are passed as ToRallatoDate ints, money as cents and rates scaled by 100000;
			/// PrintBtn_Click does the conversion.
			/// </summary>
			public int					AgreementDate;
			public int					Balance;
			public int					PaymentAmount;
			public int					FirstPaymentDate;
			public int					Interval;
			public int					PaymentCount;
			public int					MinBalanceToCharge;
			public int					FinanceCharge;
			public int					LateCharge;
			public int					MinimumLateCharge;
			public int					GracePeriod;
            public int                  CreditCardTokenId;
        }

        /// <summary>
        /// Passes the filled struct to native code with the dialog's window handle as owner;
        /// PrintBtn_Click ignores the return value.
        /// </summary>
        [DllImport(DTXUTILS,CharSet=CharSet.Ansi,CallingConvention=CallingConvention.StdCall)]
		private static extern int DTXUTIL_PmtAgreementPrint(IntPtr hWnd, [MarshalAs(UnmanagedType.LPStruct)]PaymentAgreementPrintInfo pPrintInfo);

		/// <summary>
		/// Native aging update. OK passes 1 as UpdateAgingOnly for a billing-type-only change and 0
		/// after an initial balance edit, with dates as ToRallatoDate ints and amounts as cents
		/// truncated by the int cast.
		/// </summary>
		[DllImport(DTXUTILS,CharSet=CharSet.Ansi,CallingConvention=CallingConvention.StdCall)]
		private static extern int DTXUTIL_PmtAgreement_UpdateAgingBalFwd(int GuarId, int UpdateAgingOnly, byte billingType, int lastPayDate, int lastPayAmt, 
			int aging0, int aging30, int aging60, int aging90, string ProvId1);
		#endregion

		#region Constructors & Destructors

		/// <summary>
		/// This launch function is used when launching this dialog, and a patient's PID is the only thing specified.
		/// </summary>
		/// <param name="parentHandle"></param>
		/// <returns></returns>
		public static DialogResult Launch(IntPtr parentHandle, int GuarId, bool bDoPasswordCheck)
		{
            // Wraps the raw handle so the IWin32Window overload can parent the dialog.
            return Launch(new WindowWrapper(parentHandle), GuarId, bDoPasswordCheck);
        }

		public static DialogResult Launch(IWin32Window parent, int GuarId, bool bDoPasswordCheck)
		{
			// A zero guarantor id aborts before any alert or permission prompt is shown.
			if (GuarId == 0 )
			{
				return DialogResult.Abort;				
			}
			// Popup a patient alert
			LegacyFuncs.PopupPatientAlert(parent.Handle, GuarId, EPatientAlertDisplayAreas.PayAgreement);
						
			// The patient alert has already been shown by this point, so a user without
			// PaymentPlanAdd still sees it before the abort.
			if (bDoPasswordCheck && !Password.CheckRights(EPermission.PaymentPlanAdd))
				return DialogResult.Abort;

			// we are now specifying the guarantor (the 'root' patient record in the guarantor list) as the key to the payment agreement.
			ViewCreatePaymentAgreement x = new ViewCreatePaymentAgreement(new PaymentAgreement(GuarId));
			// ShowDialog blocks until OK or Cancel sets DialogResult and closes the form.
			return x.ShowDialog(parent);			
		}

		public static DialogResult Launch(IWin32Window parent, Rallato.POAssist.Patient patient, bool bDoPasswordCheck)
		{
			// A null patient aborts before the alert, as a zero id does in the other overload.
			if (patient == null )
			{
				return DialogResult.Abort;				
			}
			// Popup a patient alert
			LegacyFuncs.PopupPatientAlert(parent.Handle, patient.PatientId, EPatientAlertDisplayAreas.PayAgreement);
						
			if (bDoPasswordCheck && !Password.CheckRights(EPermission.PaymentPlanAdd))
				return DialogResult.Abort;

			// we are now specifying the guarantor (the 'root' patient record in the guarantor list) as the key to the payment agreement.
			ViewCreatePaymentAgreement x = new ViewCreatePaymentAgreement(new PaymentAgreement(patient));
			return x.ShowDialog(parent);			
		}

		/// <summary>
		/// Internal use only.  Do not use public, use launch functions.
		/// </summary>
		/// <param name="pa"></param>
		private ViewCreatePaymentAgreement(PaymentAgreement pa)
		{
			// don't update balance fwd until confirmed
			InitializeComponent();

			// Interest and late charges are no longer configurable
			// We are grandfathering the late charges for previously saved agreements
			EnableLateChargeControls(false);

			// Must be set before SetupSavedCardComboBox, which reads _rec.GuarId and, through
			// IsCurrentlyAssignedCreditCard, _rec.CreditCardTokenId.
			_rec = pa;

			// Loaded by guarantor id; a GuarantorId of 0 on the result is taken to mean no aging
			// record exists yet.
			_agingRec = new AgingRecord(_rec.GuarId);

            SetupSavedCardComboBox();

			if (_agingRec.GuarantorId == 0)
			{
				// this patient is not a guarantor yet. 
				_billingState = BillingInfoState.AllNew;
				
				// default amount of 1 set from personalization
                _agingRec.BillingType = (byte)RegFuncs.GetAppSettingsInt("General", "def_billtype", 1);
			}
			else
			{
				// Example: aging 100 + 50 + 0 + 25 gives 175. With 60 of estimated insurance the
				// seed becomes 115; an estimate of 200 would floor it to 0.
				initialPmtAgBalance = _agingRec.Aging0to30 + _agingRec.Aging31to60 +
					_agingRec.Aging61to90 + _agingRec.Aging91plus;

				//new calculation for Insurance Estimator in RALLATOGen v6.7
				//This is the default for payment agreements
				IInsuranceEstimator ie = new EstimateHelper(_rec.Patient.PatientId, 0, GuesEnums.GuestimateOptions.Default);
				// Two totals are summed, differing only in the first argument, and their sum is
				// subtracted from the aged balance.
				decimal totaleinsest = ie.GetTotalFamilySingleInsEst(true, 0, false, false, true, 
					false, false);
				totaleinsest += 
					ie.GetTotalFamilySingleInsEst(false, 0, false, false, true, 
					false, false);
				initialPmtAgBalance -= totaleinsest;

				if (initialPmtAgBalance < 0) 
				{
					initialPmtAgBalance = 0;
				}

				// If the control rejects the value, for example because it lies outside the
				// control's range, the amount falls back to 0.
				try
				{
					this.TotalAgreedAmtDecimalControl.Value = initialPmtAgBalance;
				}
				catch
				{
					this.TotalAgreedAmtDecimalControl.Value = 0;
				}

				// look for no charges
				EntityCollection<ProcedureRecord> procs = ProcedureRecord.LoadAllByGuarId(null, _rec.GuarId);
				if (procs.Count == 0)
				{
					// guarantor without any charges
					_billingState = BillingInfoState.ChangeAging;
				}
				else if (procs.Count == 1)
				{
					if (procs[0].ProcedureClass == (byte)EProcLogClass.BalanceForward
						&& procs[0].ChartStatus == EChartStatus.Financial)
					{
						// guarantor is still in billing system 1.0
						_balFwd = procs[0];
						_billingState = BillingInfoState.ChangeBoth;
					}
				}
			}

			// New or converting guarantors get the initial balance Edit button instead of Enter
			// Payment, since there is no normal billing history to pay against.
			if (_billingState != BillingInfoState.None)
			{
				// we're in the new or convert state
				EditLastPmtBtn.Enabled = true;
				EditLastPmtBtn.Visible = true;
				EnterPaymentBtn.Enabled = false;
				EnterPaymentBtn.Visible = false;						
			}
			else
			{
				// normal state
				EditLastPmtBtn.Enabled = false;
				EditLastPmtBtn.Visible = false;
				EnterPaymentBtn.Enabled = true;
				EnterPaymentBtn.Visible = true;
			}

			List<PaymentAgreementIntervalWrapper> l = PaymentAgreementHelper.GetIntervalTypesList();

            // Captured before PopulateBillingTypes selects the matching item, so the selection
            // event compares against the loaded type and leaves _billingTypeChanged false.
            this._initialBillingType = this._agingRec.BillingType;

            // Intervals must be loaded before ChangeDlgForNew or PopulateFields selects one by
            // position.
            this.IntervalCB.Items.AddRange(l.ToArray());

			PopulateBillingTypes();			
			PopulateBalanceControl();			

			this.Text = ViewPATitleString + _rec.Patient.Name_LFM;
			// PAID 0 means no stored agreement, so the form opens editable with defaults;
			// otherwise the stored fields are filled and locked.
			if(_rec.PAID == 0 )
			{
				// new payment agreement
				ChangeDlgForNew();
				bIsNewPA = true;
			}
			else
				PopulateFields();        
		
			// Runs after the fields are set, so the summary reflects either the entry values or
			// the stored agreement.
			UpdatePmtAgreementInfoControl();

			// A record built from a patient can carry GuarId 0; it is filled from the patient id
			// here so later saves, notes and payments use a real id.
			if (_rec.GuarId == 0)
			{
				_rec.GuarId = _rec.Patient.PatientId;
			}
        }

        #region Saved Cards ComboBox

        private void SetupSavedCardComboBox()
        {
            // The presenter must exist before the use case is built around it; Execute fills it
            // with the card settings and list.
            paymentAgreementPresenter = new PaymentAgreementPresenter();

            var optionsDao = OptionsDao.Factory.Make();
            var tokenDao = new Pelnero.DataAccess.Faircom.CreditCardTokenDao();
            var flipperService = new Brivino.Pos.Core.FeatureFlipper.FeatureFlipperService(new Pelnero.Common.DataAccess.FeatureFlipperDao());
            paymentAgreementUseCase = new PaymentAgreementUseCase(paymentAgreementPresenter, optionsDao, tokenDao, flipperService);
            var dataId = new Rallato.Common.DorroRixDataId(false) { PatientId = _rec.GuarId };

            paymentAgreementUseCase.Execute(dataId);

            DisplaySavedCardsComboBox();
            SetupCreditCardErrorIcon();

            // Items are added only when cards are shown, so a hidden combo stays empty and
            // GetSelectedCreditCardTokenId returns 0.
            if (paymentAgreementPresenter.DisplaySavedCards)
            {
                PopulateSavedCardComboBox();
            }
        }

        private void DisplaySavedCardsComboBox()
        {
            savedCardsComboBox.Visible = paymentAgreementPresenter.DisplaySavedCards;
            creditCardLabel.Visible = paymentAgreementPresenter.DisplaySavedCards;
        }
        
        private void SetupCreditCardErrorIcon()
        {
            creditCardErrorIcon.SetIconAlignment(savedCardsComboBox, ErrorIconAlignment.MiddleRight);
            creditCardErrorIcon.SetIconPadding(savedCardsComboBox, 5);
        }
        
        private void PopulateSavedCardComboBox()
        {
            // Order is None first (key 0, preselected), then the cards, then Add Card last;
            // AddCardToSavedCardsComboBox relies on Add Card being the final item.
            savedCardsComboBox.Items.Add(CreateSavedCardComboItem(0, "None"));
            savedCardsComboBox.SelectedIndex = 0;

            foreach (var card in paymentAgreementPresenter.SavedCards)
            {
                MapCardToSavedCardComboBox(card);
            }

            savedCardsComboBox.Items.Add(CreateSavedCardComboItem(addCardId, "Add Card..."));
        }
        
        private void MapCardToSavedCardComboBox(Brivino.Pos.Entities.CreditCardTokenData card)
        {
            // Active cards are always listed. An expired card is listed only if it is the one on
            // the agreement, drawn in red and selected so the user sees it.
            if (CardIsActive(card))
            {
                var cardToAdd = new Brivino.Pos.Gui.WinForms.Controls.ComboBoxCustom.CustomComboBoxItem(
                    card.CreditCardTokenId, CreateCardComboBoxString(card)
                );
                savedCardsComboBox.Items.Add(cardToAdd);

                if (IsCurrentlyAssignedCreditCard(card))
                {
                    savedCardsComboBox.SelectedItem = cardToAdd;
                }
            }
            else if (IsCurrentlyAssignedCreditCard(card))
            {
                var expiredCard = new Brivino.Pos.Gui.WinForms.Controls.ComboBoxCustom.CustomComboBoxItem(
                    card.CreditCardTokenId, CreateCardComboBoxString(card), Color.Red
                );
                savedCardsComboBox.Items.Add(expiredCard);
                savedCardsComboBox.SelectedItem = expiredCard;
            }
        }
        
        private bool CardIsActive(Brivino.Pos.Entities.CreditCardTokenData card)
        {
            // A card counts as active while its expiration is later than one month before today.
            // Example: today the 15th of a month, cutoff the 15th of the previous month; an
            // expiration on the 28th of that previous month is active, one a month earlier is not.
            return DateTime.Compare(
                card.ExpirationDate,
                DateTime.Today.AddMonths(-1)
            ) > 0;
        }
        
        private static string CreateCardComboBoxString(Brivino.Pos.Entities.CreditCardTokenData card)
        {
            // Builds the type abbreviation, masked last four and an M/YY expiry; year % 100 keeps
            // two digits, so month 6 of a year ending in 31 prints 6/31.
            return string.Format(
                "{0} ********{1} {2}/{3}",
                Brivino.Pos.Entities.CreditCardTypeUtility.GetAbbreviation(card.CardType),
                card.LastFour,
                card.ExpirationDate.Month,
                card.ExpirationDate.Year % 100
            );
        }
        
        private bool IsCurrentlyAssignedCreditCard(Brivino.Pos.Entities.CreditCardTokenData card)
        {
            // Compares against the token currently on _rec, so after Clear it compares against the
            // blank agreement's token.
            return card.CreditCardTokenId == this._rec.CreditCardTokenId;
        }
        
        private Brivino.Pos.Gui.WinForms.Controls.ComboBoxCustom.CustomComboBoxItem CreateSavedCardComboItem(int id, string description)
        {
            return new Brivino.Pos.Gui.WinForms.Controls.ComboBoxCustom.CustomComboBoxItem(
                id, description
            );
        }

        private int GetSelectedCreditCardTokenId()
        {
            // A null selection, for example when the combo was never populated, maps to 0, the
            // same key as None.
            if (savedCardsComboBox.SelectedItem != null)
            {
                return (int)((Brivino.Pos.Gui.WinForms.Controls.ComboBoxCustom.CustomComboBoxItem)savedCardsComboBox.SelectedItem).Key;
            }

            return 0;
        }

        private void savedCardsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedCardId = GetSelectedCreditCardTokenId();
            // Choosing Add Card launches the add-card flow; only a successful result adds and
            // selects a new entry.
            if (selectedCardId == addCardId)
            {
                var controller = Brivino.Pos.Core.AddCreditCard.AddCreditCardController.Factory.Make();
                var dataId = new Rallato.Common.DorroRixDataId()
                {
                    PatientId = this._rec.GuarId
                };

                // Names are built as "Last, First"; the zip code is sent empty.
                var result = controller.Execute(dataId, new Brivino.Pos.Entities.PatientData()
                {
                    GuarantorId = this._rec.GuarId,
                    PatientId = this._rec.Patient.PatientId,
                    PatientName = _rec.Patient.LastName + ", " + _rec.Patient.FirstName,
                    ZipCode = string.Empty,
                    GuarantorName = _rec.Patient.Guarantor.LastName + ", " + _rec.Patient.Guarantor.FirstName
                });

                if (result.IsSuccessful)
                {
                    AddCardToSavedCardsComboBox(result);
                }
            }
            else
            {
                // Looks the chosen key up among the loaded cards; None, or a key not in
                // SavedCards, finds nothing and clears the error icon.
                var selectedCard = paymentAgreementPresenter.SavedCards.FirstOrDefault(card => card.CreditCardTokenId == selectedCardId);
                SetSelectedCardErrorState(selectedCard);
            }
        }

        private void AddCardToSavedCardsComboBox(Brivino.Pos.Entities.TokenizedCardResponse result)
        {
            var newCardItem = CreateSavedCardComboItem(
                result.CreditCardTokenId,
                CreateCardComboBoxString(new Brivino.Pos.Entities.CreditCardTokenData
                {
                    LastFour = result.LastFour,
                    CardType = result.CardType,
                    CreditCardTokenId = result.CreditCardTokenId,
                    ExpirationDate = result.ExpirationDate,
                    DataId = new Rallato.Common.DorroRixDataId
                    {
                        PatientId = result.GuarId
                    }
                })
            );
            // Inserted just before the trailing Add Card entry so that entry stays last; setting
            // SelectedItem raises SelectedIndexChanged again with the new card's key.
            savedCardsComboBox.Items.Insert(savedCardsComboBox.Items.Count - 1, newCardItem);
            savedCardsComboBox.SelectedItem = newCardItem;
        }

        private void SetSelectedCardErrorState(Brivino.Pos.Entities.CreditCardTokenData selectedCard)
        {
            if (selectedCard == null)
            {
                creditCardErrorIcon.Clear();
                return;
            }

            // Only an expired card shows the error; an active one clears it.
            if (!CardIsActive(selectedCard))
            {
                // Alignment and padding are applied again before the error text is set.
                SetupCreditCardErrorIcon();
                creditCardErrorIcon.SetError(savedCardsComboBox, "Selected Credit Card is Expired");
            }
            else
            {
                creditCardErrorIcon.Clear();
            }
        }

        #endregion
		private void PopulateBalanceControl()
		{
			BalanceInfoCtrl.ZeroToThirty = _agingRec.Aging0to30;
			BalanceInfoCtrl.ThirtyOneToSixty = _agingRec.Aging31to60;
			BalanceInfoCtrl.SixtyOneToNinety = _agingRec.Aging61to90;
			BalanceInfoCtrl.PlusNinety = _agingRec.Aging91plus;

			// The shown balance is the plain sum of the four buckets, for example 100 + 50 + 0 +
			// 25 = 175, without the insurance deduction the constructor applies.
			BalanceInfoCtrl.Balance = _agingRec.Aging0to30 + _agingRec.Aging31to60 +
				_agingRec.Aging61to90 + _agingRec.Aging91plus;

			// populate any last payment field
			if (_agingRec.LastPayAmount == 0)
				LastPmtTB.Text = "<No Payment>";
			else
				LastPmtTB.Text = _agingRec.LastPayAmount.ToString("C") + " - " +
					_agingRec.LastPayDate.ToShortDateString();
		}

		#endregion

		#region Public Methods & Properties

		/// <summary>
		/// Toggles every agreement input except the billing type and card combos; PopulateFields
		/// locks them for a saved agreement and Clear opens them again.
		/// </summary>
		private void EnableControls(bool bEnabled)
		{
			IntervalCB.Enabled = bEnabled;
			AgreementDateDTP.Enabled = bEnabled;
			AnnualFinChargeDecimalControl.Enabled = bEnabled;
			LateChargeRateDecimalControl.Enabled = bEnabled;
			TotalAgreedAmtDecimalControl.Enabled = bEnabled;
			FirstPmtDueDTP.Enabled = bEnabled;
			PmtAmtDecimalControl.Enabled = bEnabled;
			PaymentCountUpDown.Enabled = bEnabled;
			LateChargeChkB.Enabled = bEnabled;			
			GracePeriodUpDown.Enabled = bEnabled;
			MinLateChargeDecimalControl.Enabled = bEnabled;
			MinBalanceDecimalControl.Enabled = bEnabled;
		}

		/// <summary>
		/// Populates all the dialog controls once the _rec has been populated with the correct data.
		/// </summary>
		private void PopulateFields()
		{            
			// Held true for the whole fill, so setting the count or interval doesn't trigger
			// recalculation or mark a field as last changed.
			bIsChanging = true;
			// The maximums are lifted so stored counts or grace periods above the new-agreement
			// limits load without the control throwing.
			PaymentCountUpDown.Maximum = decimal.MaxValue;
			GracePeriodUpDown.Maximum = decimal.MaxValue;
			try
			{
				// Fill in interval type
				switch (_rec.Interval)
				{
					case EPaymentAgreementInterval.SemiMonthly:
						IntervalCB.SelectedIndex = 0;
						break;
					case EPaymentAgreementInterval.Weekly:			
						IntervalCB.SelectedIndex = 1;
						break;
					case EPaymentAgreementInterval.BiWeekly:			
						IntervalCB.SelectedIndex = 2;
						break;
					case EPaymentAgreementInterval.Monthly:			
						IntervalCB.SelectedIndex = 3;
						break;
					default:
						// This function only allows those 4 options, if none of these, something
						// is wrong
						
						break;
				}
				
				AgreementDateDTP.Value = _rec.PADate;
				// Stored rates are fractions and are shown as percents, so 0.18 shows as 18.
				AnnualFinChargeDecimalControl.Value = _rec.FinanceCharge * 100m;
				TotalAgreedAmtDecimalControl.Value = _rec.PABalance; 
				FirstPmtDueDTP.Value = _rec.FirstPmtDate;
				PmtAmtDecimalControl.Value = _rec.PmtAmount;
				PaymentCountUpDown.Value = _rec.PmtCount;
				
				// Fill in late charges if there are any
                if (_rec.LateCharge == 0m && _rec.MinLateCharge == 0m)
				{
					this.LateChargeChkB.Checked = false;
				}
				else
                {
                    // Suppresses LateChargeChkB_CheckedChanged, so the stored values below aren't
                    // replaced by the stashed ones.
                    _bChangingProgrammatically = true;
					this.LateChargeChkB.Checked = true;
                    _bChangingProgrammatically = false;

					LateChargeRateDecimalControl.Value = _rec.LateCharge * 100m;
					GracePeriodUpDown.Value = _rec.GracePeriod;
					MinLateChargeDecimalControl.Value = _rec.MinLateCharge;
					MinBalanceDecimalControl.Value = _rec.MinBalanceToCharge;

					// The labels are enabled even though EnableControls(false) below disables the
					// inputs, so stored late charge settings read as active.
					LateChargeRateLbl.Enabled = true;
					GracePeriodLbl.Enabled = true;
					MinLateChargeLbl.Enabled = true;
					MinBalanceLbl.Enabled = true;
				}
			}
			catch(Exception e)
			{
				Console.WriteLine("Exception caught: "+e.Message);
			}
			EnableControls(false);
			bIsChanging = false;
		}

		/// <summary>
		/// Clears all the data fields
		/// </summary>
		private void ClearData()
		{
			bIsChanging = true;
			try
			{
				// Resets the inputs to 0 or now, with the minimum balance at 0.01. An exception
				// from any setter skips the remaining assignments and is swallowed.
				IntervalCB.SelectedIndex = 0;
				AgreementDateDTP.Value = DateTime.Now;
				AnnualFinChargeDecimalControl.Value = 0;
				TotalAgreedAmtDecimalControl.Value = 0;
				FirstPmtDueDTP.Value = DateTime.Now;
				PmtAmtDecimalControl.Value = 0;
				PaymentCountUpDown.Value = 0;				
				LateChargeChkB.Checked = false;
				LateChargeRateDecimalControl.Value = 0;
				GracePeriodUpDown.Value = 0;
				MinBalanceDecimalControl.Value = 0.01M;
				MinLateChargeDecimalControl.Value = 0.00M;
				PAInfoCtrl.BalanceRemaining = 0;
				PAInfoCtrl.RemainingNumOfPayments = 0;
				PAInfoCtrl.MissedPayments = 0;
				PAInfoCtrl.IntervalPayment = 0;
				PAInfoCtrl.AmountPastDue = 0;
				PAInfoCtrl.PaymentDue = 0;
				PAInfoCtrl.DueDate = "";
			}
			catch
			{
			}
			bIsChanging = false;
		}

		/// <summary>
		/// Called during load when the record is new
		/// </summary>
		private void ChangeDlgForNew()
		{
			// Guards the interval and date changes so their handlers don't recalculate during
			// setup.
			bIsChanging = true;
			ClearBtn.Enabled = false;
			TermsBtn.Enabled = true;
			IntervalCB.SelectedIndex = 0;
			AgreementDateDTP.Value = DateTime.Now;
			FirstPmtDueDTP.Value = DateTime.Now;
			bIsChanging = false;

			// New agreements get the designer limits back: at most 400 payments and 30 grace days.
			PaymentCountUpDown.Maximum = 400;
			GracePeriodUpDown.Maximum = 30;

			EnterPaymentBtn.Enabled = false;
		}
		
		/// <summary>
		/// The event handler for checked changed.  Refreshes the UI with appropriate values
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LateChargeChkB_CheckedChanged(object sender, EventArgs e)
		{
            // Only PopulateFields sets the flag, so the checkbox changes made by TermsBtn_Click,
            // ClearData and the user still toggle the inputs.
            if (!_bChangingProgrammatically)
            {
                this.EnableLateChargeControls(this.LateChargeChkB.Checked);
            }
		}

		/// <summary>
		/// Handles enabling/disabling UI elements related to late chagres and interest
		/// </summary>
		/// <param name="bEnable"></param>
		private void EnableLateChargeControls(bool bEnable)
		{
			LateChargeRateLbl.Enabled = bEnable;
			LateChargeRateDecimalControl.Enabled = bEnable;
			GracePeriodLbl.Enabled = bEnable;
			GracePeriodUpDown.Enabled = bEnable;
			MinLateChargeLbl.Enabled = bEnable;
			MinLateChargeDecimalControl.Enabled = bEnable;
			MinBalanceLbl.Enabled =  bEnable;
			MinBalanceDecimalControl.Enabled = bEnable;

			// Turning on restores the values stashed when last turned off. Turning off stashes the
			// current values, zeroes rate, grace and minimum charge, and sets the minimum balance
			// to 0.01.
			if (bEnable)
			{
				LateChargeRateDecimalControl.Value = _LateChgRateSave;
				GracePeriodUpDown.Value = _GraceSave;
				MinLateChargeDecimalControl.Value = _MinLateChgSave;
				MinBalanceDecimalControl.Value = _MinLateChgBalSave;
			}
			else
			{
				_LateChgRateSave = LateChargeRateDecimalControl.Value;
				LateChargeRateDecimalControl.Value = 0;
				_GraceSave = (int)GracePeriodUpDown.Value;
				GracePeriodUpDown.Value = 0;
				_MinLateChgSave = MinLateChargeDecimalControl.Value;
				MinLateChargeDecimalControl.Value = 0;
				_MinLateChgBalSave = MinBalanceDecimalControl.Value;
				MinBalanceDecimalControl.Value = 0.01M;
			}		
		}

		/// <summary>
		/// Handles the cancel click.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			// A clear or a payment has already changed stored data, so Cancel still reports OK.
			if( bWasCleared || bPaymentMade )
				DialogResult = DialogResult.OK;
			else
				DialogResult = DialogResult.Cancel;

			Close();
		}

		/// <summary>
		/// Gets the data from the dialog.  Call when ready to process saving.
		/// </summary>
		private void GetDialogData()
		{
			// Copies every control into _rec, dividing percentages back to fractions, so 18
			// becomes 0.18.
			_rec.PADate				= this.AgreementDateDTP.Value;
			_rec.PABalance			= this.TotalAgreedAmtDecimalControl.Value;
			_rec.FinanceCharge		= AnnualFinChargeDecimalControl.Value / 100m;
			_rec.FirstPmtDate		= this.FirstPmtDueDTP.Value;
			_rec.PmtAmount			= this.PmtAmtDecimalControl.Value;
			// The count is cast to short and the grace period to byte below.
			_rec.PmtCount			= (short)this.PaymentCountUpDown.Value;
			_rec.Interval			= ((PaymentAgreementIntervalWrapper)IntervalCB.SelectedItem).IntervalType;
			_rec.LateCharge			= this.LateChargeRateDecimalControl.Value / 100m;
			_rec.GracePeriod		= (byte)this.GracePeriodUpDown.Value;
			_rec.MinLateCharge		= this.MinLateChargeDecimalControl.Value;
			_rec.MinBalanceToCharge = this.MinBalanceDecimalControl.Value;
			_rec.Type				= 1;
            // Read from the card combo, so it is 0 when nothing or None is selected.
            _rec.CreditCardTokenId  = GetSelectedCreditCardTokenId();
		}
		
		
		// UPDATE:  Went to slot where balance fwd gets updated on click of OK...
		// We updated AR balance fwd ability, but not needed immediate on new- only 
		// needed when the bill gets run and at that time we pull from AR balance fwd.

		/// <summary>
		/// Handles the OK click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			bool bDoAdd = true;

			if (bIsNewPA)
			{
				// we have to check whether this pa is valid to add first
				GetDialogData();

				// A new agreement whose balance is still 0 or still the seeded value, and whose
				// amount and count are both 0, is skipped rather than saved; the rest of OK still
				// runs.
				if (_rec.PABalance == 0 || _rec.PABalance == initialPmtAgBalance)
				{
					// if you didn't modify the zeroed-out balance, don't save the agreement
					if (_rec.PmtAmount == 0 && _rec.PmtCount == 0)
						bDoAdd = false;
				}

				if (bDoAdd)
				{
					DBOpResult res = _rec.DbAdd();
					// Validation errors arrive as "code:message"; the code picks which field gets
					// focus, and the dialog stays open.
					if (res.Result == EDBResult.ValidationError)
					{
						char c = ':';
						string [] subStr = res.AdditionalInfoText.Split(c);
						// Text that doesn't split into exactly two parts is shown whole, without
						// moving focus.
						if (subStr.Count() != 2)
						{
							MessageBox.Show(res.AdditionalInfoText, RallatoSysCache.Practice.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}

						// Convert.ToInt32 throws if the part before the colon is not a number.
						int valCode = Convert.ToInt32(subStr[0]);
						MessageBox.Show(subStr[1], RallatoSysCache.Practice.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);

						// Example: "3:" followed by a message shows that message, then focuses the
						// payment count.
						switch (valCode)
						{
							case 1: // balance
								this.TotalAgreedAmtDecimalControl.Focus();
								break;

							case 2: // payment amount
								this.PmtAmtDecimalControl.Focus();
								break;

							case 3: // payment count
								this.PaymentCountUpDown.Focus();
								break;

							case 6: // agreement date
								this.AgreementDateDTP.Focus();
								break;

							case 7: // first payment date
								this.FirstPmtDueDTP.Focus();
								break;

							case 4: // grace period
								this.GracePeriodUpDown.Focus();
								break;

							case 5: // minimum balance
								this.MinBalanceDecimalControl.Focus();
								break;

							default:
								break;
						}
						return;
					}
					else if (res.Result != EDBResult.Success && res.Result != EDBResult.NoAction)
					{
						// Any result other than Success or NoAction also keeps the dialog open.
						MessageBox.Show("Unable to save payment agreement.", RallatoSysCache.Practice.Title, 
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
			}

			// we consider a call that updates your bill frequency as an initial balance update to be valid, as it will destroy and re-do all aging records,
			// creating new ones with an initial balance fwd amount for this billing period and the selected interval (today, for today's billing).
			DefBillingTypeRecord d = (DefBillingTypeRecord)BillingTypeCB.SelectedItem;
			// A billing type change alone sends UpdateAgingOnly 1. When initial balances were
			// edited, the else-if branch handles the billing type as well.
			if (_billingTypeChanged && !_initialBalanceChanged)
			{
				// Reloaded from storage; a GuarantorId of 0 means no aging record, so zeros are
				// sent instead of buckets.
				_agingRec = new AgingRecord(_rec.GuarId);
				if (_agingRec.GuarantorId != 0)
				{
					// The new type is copied into the reloaded record before its values go to
					// native code.
					_agingRec.BillingType = d.DefId;

					// Amounts become cents by multiplying by 100 and truncating with the int cast,
					// so 12.345 becomes 1234.
					DTXUTIL_PmtAgreement_UpdateAgingBalFwd(_rec.GuarId, 1, d.DefId, 
						_agingRec.LastPayDate.ToRallatoDate(),
						(int)(_agingRec.LastPayAmount * 100m),
						(int)(_agingRec.Aging0to30 * 100m),
						(int)(_agingRec.Aging31to60 * 100m),
						(int)(_agingRec.Aging61to90 * 100m),
						(int)(_agingRec.Aging91plus * 100m),
						_rec.Patient.PrimaryProviderId);
				}
				else
				{
					DTXUTIL_PmtAgreement_UpdateAgingBalFwd(_rec.GuarId, 1, d.DefId, 0, 0, 0,0,0,0, _rec.Patient.PrimaryProviderId);
				}
			}
			
			// this will be true if we clicked the edit button
			else if (_initialBalanceChanged)
			{
				// you have the permissions required previously when changing this button, 
				// and you have permissions to open this dialog without password check
				// therefore you are allowed to update balances here
				if (FeatuerFlipperHelper.FeatureFlipperHelper.IsFeatureEnabled("Totals"))
				{							
					// With the Totals feature on, balances go through stored procedures on one
					// connection; otherwise the native call does the work.
					using (Connection conn = Manager.GetNewConnection())
					{
						try
						{
							string sExecutingUser = Password.GetLoggedUserId();
							// new stored proc based billing
							Console.WriteLine("[T] Stored proc used to update initial balances");
      
							// Parameter names must match the procedure's; amounts go as decimals
							// here, not as cents.
							SPParamTuple[] pt = new SPParamTuple[8];								
                
							pt[0] = new SPParamTuple("guarid", _rec.GuarId);
							pt[1] = new SPParamTuple("aging0to30", _agingRec.Aging0to30);
							pt[2] = new SPParamTuple("aging31to60", _agingRec.Aging31to60);
							pt[3] = new SPParamTuple("aging61to90", _agingRec.Aging61to90);
							pt[4] = new SPParamTuple("aging91plus", _agingRec.Aging91plus);
							pt[5] = new SPParamTuple("lastPayDate", _agingRec.LastPayDate);
							pt[6] = new SPParamTuple("lastPayAmt", _agingRec.LastPayAmount);
							pt[7] = new SPParamTuple("executingUser", sExecutingUser);

							// Both procedure calls run between Open(true) and the Commit below; on
							// any exception Rollback is called instead.
							conn.Open(true);
							conn.ExecuteStoredProc("admin.p_sp_updateinitialbalance", pt);

							// The billing type procedure runs only when the type also changed,
							// inside the same try.
							if (_billingTypeChanged)
							{
								Console.WriteLine("[T] Stored proc used to update billing type");
      
								SPParamTuple[] pt2 = new SPParamTuple[3];								
                
								pt2[0] = new SPParamTuple("guarid", _rec.GuarId);
								pt2[1] = new SPParamTuple("billingtype", _agingRec.BillingType);
								pt2[2] = new SPParamTuple("executingUser",sExecutingUser);
 
								conn.ExecuteStoredProc("admin.p_sp_updatebillingtype", pt2);	
							}
							conn.Commit();
						}
						catch (Exception ex) 
						{
							// A failure is only written to the console and rolled back; the dialog
							// still closes with OK.
							Console.WriteLine("An error occured executing a stored procedure: "+ex.Message);
							conn.Rollback();
						}
						finally
						{
							conn.Close();
						}
					}
				}
				else
				{
					// Same native call as the billing-type branch, but with UpdateAgingOnly 0 and
					// the buckets edited in InitialBalances.
					DTXUTIL_PmtAgreement_UpdateAgingBalFwd(_rec.GuarId, 0, d.DefId, 
						_agingRec.LastPayDate.ToRallatoDate(),
						(int)(_agingRec.LastPayAmount * 100m),
						(int)(_agingRec.Aging0to30 * 100m),
						(int)(_agingRec.Aging31to60 * 100m),
						(int)(_agingRec.Aging61to90 * 100m),
						(int)(_agingRec.Aging91plus * 100m),
						_rec.Patient.PrimaryProviderId);	
				}
				
			}
					        
            // For a new agreement, GetDialogData already put the selected token on the record
            // DbAdd saved, so this comparison finds no change and no update follows.
            if (this.SelectedSavedCardHasChanged())
            {
                this._rec.CreditCardTokenId = GetSelectedCreditCardTokenId();
                this._rec.DbUpdate();
            }
			
			DialogResult = DialogResult.OK;
			Close();
		}

        private bool SelectedSavedCardHasChanged()
        {
            // A null selection counts as unchanged.
            return savedCardsComboBox.SelectedItem != null
                && (int)((Brivino.Pos.Gui.WinForms.Controls.ComboBoxCustom.CustomComboBoxItem)savedCardsComboBox.SelectedItem).Key != this._rec.CreditCardTokenId;
        }

		/// <summary>
		/// Handles the Clear/New button click.  Clears the data from the db and enables control for new agreement.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ClearBtn_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show("Once this payment agreement is cleared, it cannot be undone. However, a copy of this agreement will be sent to the Agreement Notes.  Continue?",
				"Payment Agreement Charges",MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				// The agreement text is appended to today's note before DbDelete runs.
				_rec.AppendToTodaysNote("***CLEARED***\n"+_rec.AgreementString, true);
				_rec.DbDelete();
				ClearData();
				EnableControls(true);
				ClearBtn.Enabled = false;
				TermsBtn.Enabled = true;
				EnterPaymentBtn.Enabled = false;
				bWasCleared = true;
				// Marks the form as new so a later OK adds a fresh agreement; bWasCleared above
				// makes Cancel return OK from here on.
				bIsNewPA = true;
				// Disables and zeroes the late charge inputs even if the checkbox was already
				// clear, since ClearData only raises the event when the state flips.
				EnableLateChargeControls(LateChargeChkB.Checked);

				// save the patient object reference, blow away the existing agreement
				Patient p = _rec.Patient;
				// A blank agreement for the same patient, so PAID is 0 and the summary now mirrors
				// the entry fields.
				_rec = new PaymentAgreement(p);

                this.TotalAgreedAmtDecimalControl.Focus();

                // Resets to None only when the combo was populated; otherwise it has no items.
                if (paymentAgreementPresenter.DisplaySavedCards)
                {
                    this.savedCardsComboBox.SelectedIndex = 0;
                }
			}
		}

		/// <summary>
		/// Opens the terms dialog and processes the results of the dialog
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TermsBtn_Click(object sender, System.EventArgs e)
		{

			IPaymentAgreementTemplate templateBeingEditted = null;

			EntityCollection<PmtAgreeRecord> predefinedAgreementTerms = PmtAgreeRecord.GetPreDefinedPmtAgreementTerms();

			List<IPaymentAgreementTemplate> pamp = new List<IPaymentAgreementTemplate>();
			if (predefinedAgreementTerms != null)
			{
				foreach(PmtAgreeRecord a in predefinedAgreementTerms)
				{
					pamp.Add(new PATemplate(a));
				}
			}
			
			// The chosen template comes back through the ref parameter; a null template or a
			// non-OK result leaves the form unchanged.
			if (SelectPmtAgreementTemplate.Launch(this, pamp, ref templateBeingEditted) == DialogResult.OK)
			{
				if (templateBeingEditted != null)
				{
					// Template rates are fractions, shown here as percents.
					AnnualFinChargeDecimalControl.Value = templateBeingEditted.FinChargePercent * 100.000m;
                    if (templateBeingEditted.LateChargePercent == 0.0M && templateBeingEditted.MinLateCharge == 0.0M)
					{
						// Setting Checked raises CheckedChanged when the state flips, which
						// toggles the inputs and stashes or restores values before the template
						// values are written.
						LateChargeChkB.Checked = false;
						
						LateChargeRateDecimalControl.Value = 0;
						GracePeriodUpDown.Value = 0;
						MinLateChargeDecimalControl.Value = 0;
						MinBalanceDecimalControl.Value = 0.01M;
					}
					else
					{
						LateChargeChkB.Checked = true;
						LateChargeRateDecimalControl.Value = templateBeingEditted.LateChargePercent * 100.000m;
						GracePeriodUpDown.Value = templateBeingEditted.GracePeriod;
						MinLateChargeDecimalControl.Value = templateBeingEditted.MinLateCharge;
						MinBalanceDecimalControl.Value = templateBeingEditted.MinBalanceToCharge;
					}
					// Recomputes the amount or count from the new finance charge, then refreshes
					// the summary.
					SetPaymentFields();
					UpdatePmtAgreementInfoControl();
				}								
			}		

		}

		/// <summary>
		/// Changes what fields are being set as we are going through the process of
		/// setting the payment agreement information
		/// 
		/// Logic
		///		The user is required to enter a payment month or payment amount
		///		they will be first required to enter the balance and the schedule
		///		whichever one (payment amount / payment month) was last changed
		///		is the one we are going to calculate
		/// </summary>
		private void SetPaymentFields()
		{
			// we auto-calculate fields based on the last field altered.
			if(!bIsChanging)
			{
				// use the last field changed to determine what to set
				if(dataLastChanged == PADataLastChanged.PaymentAmount)
					SetPaymentCount();
				else
					SetPaymentAmount();			
			}
		}
		//////////////////
		/// <summary>
		/// Sets the payment amount field based on the other inputs the user enters into the dialog
		/// </summary>
		/// <returns></returns>
		private bool SetPaymentAmount()
		{
			bool		bDirtied = false;
			bool		bWasChanging;
			int			numPaymentsOriginal;
			int			numPayments;
			decimal		PmtAmount;
            

			// Saves and raises bIsChanging so that writing the count below doesn't mark it as the
			// user's last change.
			bWasChanging = bIsChanging;
			bIsChanging = true;
			// Fractional counts are cut, so 12.7 becomes 12.
			numPayments = (int)Math.Truncate(PaymentCountUpDown.Value);			
			numPaymentsOriginal = numPayments;
            // CalcPmtAmount takes the count by ref and may change it; the result is then capped at
            // 400.
            PmtAmount = PaymentAgreementHelper.CalcPmtAmount(TotalAgreedAmtDecimalControl.Value, 
				FirstPmtDueDTP.Value, ((PaymentAgreementIntervalWrapper)IntervalCB.SelectedItem).IntervalType, AnnualFinChargeDecimalControl.Value / 100m, ref numPayments);


			// Cap the number of payments at the maximum
			if (numPayments > 400)
			{
				numPayments = 400;
			}

			// Returns true only when the count was changed; for example, a helper count of 450 is
			// capped to 400 and written back.
			if(numPaymentsOriginal != numPayments)
			{
				PaymentCountUpDown.Value = numPayments;
				bDirtied = true;
			}

			PmtAmtDecimalControl.Value = PmtAmount;

			bIsChanging = bWasChanging;

			return bDirtied;
		}
		//////////////////
		/// <summary>
		/// Sets the number of payments field based on the other inputs the user enters into the dialog
		/// </summary>
		/// <returns></returns>
		private SetPaymentCount_Error SetPaymentCount()
		{
			SetPaymentCount_Error		error			= SetPaymentCount_Error.Success;
			int							numPayments		= 0;
			bool						bWasChanging;
			

			bWasChanging = bIsChanging;
			bIsChanging = true;

            // Derives the count from balance, first due date, interval, the annual rate as a
            // fraction and the payment amount.
            numPayments = PaymentAgreementHelper.CalcPmtCount(( TotalAgreedAmtDecimalControl.Value), 
				FirstPmtDueDTP.Value, ((PaymentAgreementIntervalWrapper)IntervalCB.SelectedItem).IntervalType, AnnualFinChargeDecimalControl.Value / 100m, 
				PmtAmtDecimalControl.Value);

			// Over 400 zeroes the count and reports MaxPaymentExceeded;
			// CalculatePaymentAmountOrCount then forces 400 and recomputes the amount.
			if(numPayments > 400)
			{
				error = SetPaymentCount_Error.MaxPaymentExceeded;
				PaymentCountUpDown.Value = 0;
			}
			else
				PaymentCountUpDown.Value = numPayments;
			bIsChanging = bWasChanging;

			return error;
		}

		/// <summary>
		/// Changes to the interval for the payment (or the first payment) will recalc the payment amount and number of payments 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void IntervalCB_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the interval recalculates from the last changed field and refreshes the
			// summary.
			SetPaymentFields();
			UpdatePmtAgreementInfoControl();
		}
		
		/// <summary>
		/// Changes to the interval for the payment (or the first payment) will recalc the payment amount and number of payments
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FirstPmtDueDTP_ValueChanged(object sender, System.EventArgs e)
        {
			SetPaymentFields();
			UpdatePmtAgreementInfoControl();
        }

        /// <summary>
		/// Grabs the list of billing types and puts them in the combo box
		/// </summary>
		private void PopulateBillingTypes()
		{
            // Selects the billing type matching the aging record's type; if none matches, nothing
            // is selected.
            this._billingTypes = EntityCollection<DefBillingTypeRecord>.LoadAll();

            this.BillingTypeCB.Items.AddRange(this._billingTypes.ToArray());
						
			foreach (DefBillingTypeRecord r in this.BillingTypeCB.Items)
			{
				if (r.DefId == _agingRec.BillingType)
				{
					this.BillingTypeCB.SelectedItem = r;		
					break;
				}
			}
			return;
		}
		//////////////////
		/// <summary>
		/// Updates the pa info control with info
		/// </summary>
		private void UpdatePmtAgreementInfoControl()
		{
			// The caption is the interval's display text followed by " Payment".
			PAInfoCtrl.Interval = IntervalCB.SelectedItem.ToString()+" Payment";

			// A new agreement has no stored history, so the summary mirrors the entry fields, with
			// nothing missed or past due and the first payment as due.
			if (_rec.PAID == 0)
			{
				// populate mock data
				PAInfoCtrl.BalanceRemaining = TotalAgreedAmtDecimalControl.Value;
				PAInfoCtrl.RemainingNumOfPayments = (int)PaymentCountUpDown.Value;
				PAInfoCtrl.MissedPayments = 0;
				PAInfoCtrl.IntervalPayment = PmtAmtDecimalControl.Value;
				PAInfoCtrl.AmountPastDue = 0;
				PAInfoCtrl.PaymentDue = PmtAmtDecimalControl.Value;
				PAInfoCtrl.DueDate = FirstPmtDueDTP.Value.ToShortDateString();
			}
			else
			{
				// populate data from rec
				PAInfoCtrl.BalanceRemaining = _rec.RemainingBalance;
				PAInfoCtrl.RemainingNumOfPayments = _rec.RemainingPaymentCount;
				PAInfoCtrl.MissedPayments = _rec.NumberOfPaymentsMissed;
				PAInfoCtrl.IntervalPayment = _rec.PmtAmount;
				PAInfoCtrl.AmountPastDue = _rec.AmtPastDue;
				PAInfoCtrl.PaymentDue = _rec.AmountDue;
                // A paid-off agreement shows no next due date.
                if (PAInfoCtrl.BalanceRemaining > 0)
                {
				    PAInfoCtrl.DueDate = _rec.NextPaymentDate.ToShortDateString();
                    
                }
                else
                {
                    PAInfoCtrl.DueDate = string.Empty;
                }
			}
		}

		/// <summary>
		/// Opens the guarantor notes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GuarNotesBtn_Click(object sender, System.EventArgs e)
		{
			LegacyFuncs.EditGuarNotes(this.Handle, (IntPtr)0, _rec.GuarId);
		}

		/// <summary>
		/// Handles printing the payment agreement information.  We call a native function
		/// to print it. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PrintBtn_Click(object sender, System.EventArgs e)
		{

			try
			{
				// Without PrintPmtAgreements nothing happens; any exception in this method is
				// discarded.
				if (Password.CheckRights(EPermission.PrintPmtAgreements))
				{
					PaymentAgreementPrintInfo	info = new PaymentAgreementPrintInfo();
					
					// Copies the dialog into _rec first, so printing also updates the agreement in
					// memory.
					GetDialogData();

					// The checks run in order and stop at the first failure, putting focus on that
					// field.
					if (_rec.PABalance == 0)
					{
						MessageBox.Show("Balance cannot be zero.");
						this.ActiveControl = this.TotalAgreedAmtDecimalControl;
						return;
					}

					if (_rec.PmtAmount == 0)
					{
						MessageBox.Show("Payment amount cannot be zero.");
						this.ActiveControl = this.PmtAmtDecimalControl;
						return;
					}

					if (_rec.PmtCount == 0)
					{
						MessageBox.Show("Payment count cannot be zero.");
						this.ActiveControl = this.PaymentCountUpDown;
						return;
					}

					if (_rec.FirstPmtDate < _rec.PADate)
					{
						MessageBox.Show("First payment cannot be before agreement date.");
						this.ActiveControl = this.FirstPmtDueDTP;
						return;
					}
					// Money goes as truncated cents and rates as fraction times 100000, so a
					// balance of 1234.567 becomes 123456 and a rate of 0.18 becomes 18000.
					info.AgreementDate = _rec.PADate.ToRallatoDate();
					info.AgreementId = _rec.PAID;
					info.Balance = (int) Math.Truncate(_rec.PABalance * 100m);
					info.FinanceCharge = (int) Math.Truncate(_rec.FinanceCharge * 100000m);
					info.FirstPaymentDate = _rec.FirstPmtDate.ToRallatoDate();
					info.GracePeriod = (byte) _rec.GracePeriod;
					info.GuarId = _rec.GuarId;
					info.Interval = (int) _rec.Interval;
					info.LateCharge = (int) Math.Truncate(_rec.LateCharge * 100000m);
					info.MinBalanceToCharge = (int)Math.Truncate(_rec.MinBalanceToCharge*100m);
					info.MinimumLateCharge =  (int)Math.Truncate(_rec.MinLateCharge*100m);
					info.PaymentAmount = (int) Math.Truncate(_rec.PmtAmount *100m);
					info.PaymentCount = (short) _rec.PmtCount;
                    info.CreditCardTokenId = _rec.CreditCardTokenId;
					DTXUTIL_PmtAgreementPrint(this.Handle, info);
				}
			}
			catch{}
		}

		/// <summary>
		/// Handles opening the payment agreement notes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AgreementNotesBtn_Click(object sender, System.EventArgs e)
		{
			// The notes dialog is shown modally with no owner passed.
			PaymentAgreementNotes x = new PaymentAgreementNotes(_rec.GuarId);
			x.ShowDialog();
		}
		
		/// <summary>
		/// Handles copying a payment agreement to the note.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CopyAgreementBtn_Click(object sender, System.EventArgs e)
		{
			// Reads the controls into _rec first, so the note text includes unsaved edits.
			GetDialogData();
			if (bIsNewPA)
			{
				_rec.AppendToTodaysNote("***NEW***\n"+_rec.AgreementString, true);
			}
			else
			{
				_rec.AppendToTodaysNote("***COPIED***\n"+_rec.AgreementString, true);
			}
			// Reports the result of SaveTodaysNote; the agreement itself is not saved here.
			if (_rec.SaveTodaysNote(null))
			{
				MessageBox.Show("Payment agreement copied to note.");
			}
			else
			{
				MessageBox.Show("Unable to copy payment agreement to note.");
			}
		}

		/// <summary>
		/// This button is only enabled if the given guarantor is not in the billing system OR is in RALLATO1 balance fwd state.
		/// In this case you must enter the legacy balances one time.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EditLastPmtBtn_Click(object sender, System.EventArgs e)
		{
			// InitialBalances gets the aging record by ref; on OK the flag makes OKBtn_Click write
			// the buckets and the balance display is refreshed.
			InitialBalances x = new InitialBalances(ref _agingRec);
			if (x.ShowDialog() == DialogResult.OK)
			{
				_initialBalanceChanged = true;
				this.PopulateBalanceControl();				
			}
		}

		private void BillingTypeCB_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Any exception, for example from having no selection, leaves the flag as it was.
				if (((DefBillingTypeRecord)BillingTypeCB.SelectedItem).DefId == _initialBillingType)
				{
					_billingTypeChanged = false;
				}
				else
				{
					_billingTypeChanged = true;
				}
			}
			catch
			{}
		}
		//////////////////
		/// <summary>
		/// Opens up standard split dialog in order to make a payment for the given guarantor.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EnterPaymentBtn_Click(object sender, System.EventArgs e)
		{
			if (_rec.GuarId != 0)
			{
				// A non-zero return is taken as a payment entered: aging and agreement data are
				// reloaded and Cancel will report OK.
				if (Rallato.AccountAPI.Payment.Standard_and_Split.Business.PaymentController.LaunchForNewFromPaymentAgreement(_rec.GuarId, _rec.AmountDue) != 0)
				{
					_agingRec = new AgingRecord(_rec.GuarId);
					_rec.RefreshAuxiliaryData();
					this.PopulateBalanceControl();
					this.UpdatePmtAgreementInfoControl();
					this.bPaymentMade = true;				
				}
			}
		}

		/// <summary>
		/// Calculates the payment amount or number of payments based on other information from the dialog
		/// </summary>
		private void CalculatePaymentAmountOrCount()
		{
			// When the amount was changed last, the count is derived; if that exceeds 400, the
			// count is set to 400 and the amount recomputed. Otherwise, when not populating, the
			// count becomes the driver and the amount is derived.
			if(dataLastChanged == PADataLastChanged.PaymentAmount)
				{
					// this will set as many payments as it can based on other data.  
					if(SetPaymentCount() != SetPaymentCount_Error.Success)
					{
						MessageBox.Show("The Total # of Payments exceeds the current maximum of 400.  Payment Amount will be adjusted to make the total # of payments 400 or less.", 
							RallatoSysCache.Practice.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						PaymentCountUpDown.Value = 400;
						SetPaymentAmount();
					}
				}
				else if (!bIsChanging)
				{
					// This also turns a None state into PaymentCount.
					dataLastChanged = PADataLastChanged.PaymentCount; 
					SetPaymentAmount();
				}

			// The summary is refreshed on every leave, even when nothing was recalculated.
			UpdatePmtAgreementInfoControl();
		}

		/// <summary>
		/// Calc's the payment amount when you are done modifying
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PmtAmtDecimalControl_Leave(object sender, System.EventArgs e)
		{
			// Only a real change makes the amount the driver; tabbing through leaves the earlier
			// choice in place.
			if (PmtAmtDecimalControl.Value != _pmtAmtOnEnter)
			{
				// we want to make them enter something valid
                dataLastChanged = PADataLastChanged.PaymentAmount;
			}

			CalculatePaymentAmountOrCount();          
		}
		/// <summary>
		/// Keeps track of the payment amount that was currently there so we can check
		/// if they entered something different.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PmtAmtDecimalControl_Enter(object sender, System.EventArgs e)
		{
			// Captured on entry for the comparison in PmtAmtDecimalControl_Leave.
			_pmtAmtOnEnter = PmtAmtDecimalControl.Value;
		}

		/// <summary>
		/// Recalcs the payment amount
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TotalAgreedAmtDecimalControl_Leave(object sender, System.EventArgs e)
		{
			// The balance, finance charge, date and count leave handlers all recompute the
			// dependent field the same way.
			CalculatePaymentAmountOrCount();
		}

		/// <summary>
		/// Recalcs the payment amount
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AnnualFinChargeDecimalControl_Leave(object sender, System.EventArgs e)
		{
			CalculatePaymentAmountOrCount();
		}

		/// <summary>
		/// Recalcs the payment amount
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AgreementDateDTP_Leave(object sender, System.EventArgs e)
		{
			CalculatePaymentAmountOrCount();
		}

		/// <summary>
		/// Recalcs the payment amount
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PaymentCountUpDown_Leave(object sender, System.EventArgs e)
		{
			CalculatePaymentAmountOrCount();
		}
		
		/// <summary>
		/// Marks the payment count as the last changed value when the user changes it
		/// (programmatic changes while populating the dialog are ignored).
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PaymentCountUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			// Ignored while populating, so loading a stored count doesn't change the driver.
			if( !bIsChanging )
				 dataLastChanged = PADataLastChanged.PaymentCount;
		}

	    private void PaymentCountUpDown_KeyPress(object sender, KeyPressEventArgs e)
	    {
		    // Digit, dot or comma keys mark the count as changed, so typing counts even before the
		    // control commits the text to Value.
		    if (Char.IsDigit(e.KeyChar) || e.KeyChar == '.' || e.KeyChar == ',')
		    {
				dataLastChanged = PADataLastChanged.PaymentCount;
		    }
	    }

	    #endregion

	    #region Protected Methods

	    /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer's component container, which holds the error provider.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion
		
		#region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewCreatePaymentAgreement));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.IntervalCB = new System.Windows.Forms.ComboBox();
            this.LateChargeChkB = new System.Windows.Forms.CheckBox();
            this.ClearBtn = new System.Windows.Forms.Button();
            this.OKBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.MinBalanceLbl = new System.Windows.Forms.Label();
            this.MinLateChargeLbl = new System.Windows.Forms.Label();
            this.GracePeriodLbl = new System.Windows.Forms.Label();
            this.LateChargeRateLbl = new System.Windows.Forms.Label();
            this.TermsBtn = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.GuarNotesBtn = new System.Windows.Forms.Button();
            this.AgreementNotesBtn = new System.Windows.Forms.Button();
            this.LastPmtTB = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.BillingTypeCB = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.EditLastPmtBtn = new System.Windows.Forms.Button();
            this.PaymentCountUpDown = new System.Windows.Forms.NumericUpDown();
            this.GracePeriodUpDown = new System.Windows.Forms.NumericUpDown();
            this.CopyAgreementBtn = new System.Windows.Forms.Button();
            this.EnterPaymentBtn = new System.Windows.Forms.Button();
            this.MinBalanceDecimalControl = new Rallato.Controls.Core.Text.DecimalControl();
            this.MinLateChargeDecimalControl = new Rallato.Controls.Core.Text.DecimalControl();
            this.LateChargeRateDecimalControl = new Rallato.Controls.Core.Text.DecimalControl();
            this.PmtAmtDecimalControl = new Rallato.Controls.Core.Text.DecimalControl();
            this.TotalAgreedAmtDecimalControl = new Rallato.Controls.Core.Text.DecimalControl();
            this.AnnualFinChargeDecimalControl = new Rallato.Controls.Core.Text.DecimalControl();
            this.PrintBtn = new System.Windows.Forms.Button();
            this.creditCardLabel = new System.Windows.Forms.Label();
            this.savedCardsComboBox = new Brivino.Pos.Gui.WinForms.Controls.ComboBoxCustom();
            this.creditCardErrorIcon = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
            this.BalanceInfoCtrl = new Rallato.AccountAPI.PaymentAgreements.Controls.BalanceInfoCtrl();
            this.PAInfoCtrl = new Rallato.AccountAPI.PaymentAgreements.Controls.PaymentAgreementInfoCtrl();
            this.AgreementDateDTP = new Rallato.Controls.RallatoDateTimePicker();
            this.FirstPmtDueDTP = new Rallato.Controls.RallatoDateTimePicker();
            ((System.ComponentModel.ISupportInitialize)(this.PaymentCountUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GracePeriodUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditCardErrorIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(71, 128);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Agreement Date:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(113, 156);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Interval:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(26, 184);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(132, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Annual Finance Charge %:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(48, 212);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(110, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "Total Agreed Amount:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(62, 240);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(96, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "First Payment Due:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(68, 268);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(90, 13);
            this.label8.TabIndex = 19;
            this.label8.Text = "Payment Amount:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(81, 296);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(78, 13);
            this.label9.TabIndex = 21;
            this.label9.Text = "# of Payments:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // IntervalCB
            // 
            this.IntervalCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.IntervalCB.FormattingEnabled = true;
            this.IntervalCB.Location = new System.Drawing.Point(165, 151);
            this.IntervalCB.Name = "IntervalCB";
            this.IntervalCB.Size = new System.Drawing.Size(100, 21);
            this.IntervalCB.TabIndex = 11;
            this.IntervalCB.SelectedIndexChanged += new System.EventHandler(this.IntervalCB_SelectedIndexChanged);
            // 
            // LateChargeChkB
            // 
            this.LateChargeChkB.AutoSize = true;
            this.LateChargeChkB.Location = new System.Drawing.Point(514, 186);
            this.LateChargeChkB.Name = "LateChargeChkB";
            this.LateChargeChkB.Size = new System.Drawing.Size(89, 17);
            this.LateChargeChkB.TabIndex = 25;
            this.LateChargeChkB.Text = "Late Charges";
            this.LateChargeChkB.UseVisualStyleBackColor = true;
            this.LateChargeChkB.CheckedChanged += new System.EventHandler(this.LateChargeChkB_CheckedChanged);
            // 
            // ClearBtn
            // 
            this.ClearBtn.Location = new System.Drawing.Point(402, 419);
            this.ClearBtn.Name = "ClearBtn";
            this.ClearBtn.Size = new System.Drawing.Size(75, 23);
            this.ClearBtn.TabIndex = 38;
            this.ClearBtn.Text = "Clear/New";
            this.ClearBtn.UseVisualStyleBackColor = true;
            this.ClearBtn.Click += new System.EventHandler(this.ClearBtn_Click);
            // 
            // OKBtn
            // 
            this.OKBtn.Location = new System.Drawing.Point(505, 419);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(75, 23);
            this.OKBtn.TabIndex = 39;
            this.OKBtn.Text = "OK";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(586, 419);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 40;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // MinBalanceLbl
            // 
            this.MinBalanceLbl.AutoSize = true;
            this.MinBalanceLbl.Location = new System.Drawing.Point(363, 299);
            this.MinBalanceLbl.Name = "MinBalanceLbl";
            this.MinBalanceLbl.Size = new System.Drawing.Size(142, 13);
            this.MinBalanceLbl.TabIndex = 33;
            this.MinBalanceLbl.Text = "Minimum Balance to Charge:";
            this.MinBalanceLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // MinLateChargeLbl
            // 
            this.MinLateChargeLbl.AutoSize = true;
            this.MinLateChargeLbl.Location = new System.Drawing.Point(393, 271);
            this.MinLateChargeLbl.Name = "MinLateChargeLbl";
            this.MinLateChargeLbl.Size = new System.Drawing.Size(112, 13);
            this.MinLateChargeLbl.TabIndex = 31;
            this.MinLateChargeLbl.Text = "Minimum Late Charge:";
            this.MinLateChargeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // GracePeriodLbl
            // 
            this.GracePeriodLbl.AutoSize = true;
            this.GracePeriodLbl.Location = new System.Drawing.Point(400, 243);
            this.GracePeriodLbl.Name = "GracePeriodLbl";
            this.GracePeriodLbl.Size = new System.Drawing.Size(105, 13);
            this.GracePeriodLbl.TabIndex = 29;
            this.GracePeriodLbl.Text = "Grace Period (Days):";
            this.GracePeriodLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LateChargeRateLbl
            // 
            this.LateChargeRateLbl.AutoSize = true;
            this.LateChargeRateLbl.Location = new System.Drawing.Point(390, 215);
            this.LateChargeRateLbl.Name = "LateChargeRateLbl";
            this.LateChargeRateLbl.Size = new System.Drawing.Size(115, 13);
            this.LateChargeRateLbl.TabIndex = 26;
            this.LateChargeRateLbl.Text = "Annual Late Charge %:";
            this.LateChargeRateLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TermsBtn
            // 
            this.TermsBtn.Enabled = false;
            this.TermsBtn.Location = new System.Drawing.Point(341, 123);
            this.TermsBtn.Name = "TermsBtn";
            this.TermsBtn.Size = new System.Drawing.Size(136, 23);
            this.TermsBtn.TabIndex = 12;
            this.TermsBtn.Text = "Agreement &Templates";
            this.TermsBtn.UseVisualStyleBackColor = true;
            this.TermsBtn.Click += new System.EventHandler(this.TermsBtn_Click);
            // 
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label3.Location = new System.Drawing.Point(12, 111);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(649, 3);
            this.label3.TabIndex = 7;
            // 
            // GuarNotesBtn
            // 
            this.GuarNotesBtn.Location = new System.Drawing.Point(552, 71);
            this.GuarNotesBtn.Name = "GuarNotesBtn";
            this.GuarNotesBtn.Size = new System.Drawing.Size(110, 23);
            this.GuarNotesBtn.TabIndex = 6;
            this.GuarNotesBtn.Text = "Guarantor Notes";
            this.GuarNotesBtn.UseVisualStyleBackColor = true;
            this.GuarNotesBtn.Click += new System.EventHandler(this.GuarNotesBtn_Click);
            // 
            // AgreementNotesBtn
            // 
            this.AgreementNotesBtn.Location = new System.Drawing.Point(514, 150);
            this.AgreementNotesBtn.Name = "AgreementNotesBtn";
            this.AgreementNotesBtn.Size = new System.Drawing.Size(136, 23);
            this.AgreementNotesBtn.TabIndex = 24;
            this.AgreementNotesBtn.Text = "Agreement Notes";
            this.AgreementNotesBtn.UseVisualStyleBackColor = true;
            this.AgreementNotesBtn.Click += new System.EventHandler(this.AgreementNotesBtn_Click);
            // 
            // LastPmtTB
            // 
            this.LastPmtTB.Location = new System.Drawing.Point(92, 74);
            this.LastPmtTB.Name = "LastPmtTB";
            this.LastPmtTB.ReadOnly = true;
            this.LastPmtTB.Size = new System.Drawing.Size(204, 20);
            this.LastPmtTB.TabIndex = 4;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(12, 78);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(74, 13);
            this.label14.TabIndex = 3;
            this.label14.Text = "Last Payment:";
            // 
            // BillingTypeCB
            // 
            this.BillingTypeCB.DisplayMember = "SimpleNumberedDescription";
            this.BillingTypeCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BillingTypeCB.Location = new System.Drawing.Point(449, 29);
            this.BillingTypeCB.Name = "BillingTypeCB";
            this.BillingTypeCB.Size = new System.Drawing.Size(213, 21);
            this.BillingTypeCB.TabIndex = 2;
            this.BillingTypeCB.SelectedIndexChanged += new System.EventHandler(this.BillingTypeCB_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(450, 14);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(61, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Billing Type";
            // 
            // EditLastPmtBtn
            // 
            this.EditLastPmtBtn.Location = new System.Drawing.Point(323, 72);
            this.EditLastPmtBtn.Name = "EditLastPmtBtn";
            this.EditLastPmtBtn.Size = new System.Drawing.Size(75, 23);
            this.EditLastPmtBtn.TabIndex = 5;
            this.EditLastPmtBtn.Text = "Edit";
            this.EditLastPmtBtn.UseVisualStyleBackColor = true;
            this.EditLastPmtBtn.Click += new System.EventHandler(this.EditLastPmtBtn_Click);
            // 
            // PaymentCountUpDown
            // 
            this.PaymentCountUpDown.Location = new System.Drawing.Point(165, 292);
            this.PaymentCountUpDown.Maximum = new decimal(new int[] {
            400,
            0,
            0,
            0});
            this.PaymentCountUpDown.Name = "PaymentCountUpDown";
            this.PaymentCountUpDown.Size = new System.Drawing.Size(100, 20);
            this.PaymentCountUpDown.TabIndex = 22;
            this.PaymentCountUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.PaymentCountUpDown.ValueChanged += new System.EventHandler(this.PaymentCountUpDown_ValueChanged);
            this.PaymentCountUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PaymentCountUpDown_KeyPress);
            this.PaymentCountUpDown.Leave += new System.EventHandler(this.PaymentCountUpDown_Leave);
            // 
            // GracePeriodUpDown
            // 
            this.GracePeriodUpDown.Location = new System.Drawing.Point(514, 239);
            this.GracePeriodUpDown.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.GracePeriodUpDown.Name = "GracePeriodUpDown";
            this.GracePeriodUpDown.Size = new System.Drawing.Size(97, 20);
            this.GracePeriodUpDown.TabIndex = 30;
            this.GracePeriodUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CopyAgreementBtn
            // 
            this.CopyAgreementBtn.Location = new System.Drawing.Point(514, 123);
            this.CopyAgreementBtn.Name = "CopyAgreementBtn";
            this.CopyAgreementBtn.Size = new System.Drawing.Size(136, 23);
            this.CopyAgreementBtn.TabIndex = 23;
            this.CopyAgreementBtn.Text = "Copy Agreement to Note";
            this.CopyAgreementBtn.UseVisualStyleBackColor = true;
            this.CopyAgreementBtn.Click += new System.EventHandler(this.CopyAgreementBtn_Click);
            // 
            // EnterPaymentBtn
            // 
            this.EnterPaymentBtn.Location = new System.Drawing.Point(227, 419);
            this.EnterPaymentBtn.Name = "EnterPaymentBtn";
            this.EnterPaymentBtn.Size = new System.Drawing.Size(88, 23);
            this.EnterPaymentBtn.TabIndex = 36;
            this.EnterPaymentBtn.Text = "Enter Payment";
            this.EnterPaymentBtn.UseVisualStyleBackColor = true;
            this.EnterPaymentBtn.Click += new System.EventHandler(this.EnterPaymentBtn_Click);
            // 
            // MinBalanceDecimalControl
            // 
            this.MinBalanceDecimalControl.LowerRange = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.MinBalanceDecimalControl.Location = new System.Drawing.Point(514, 295);
            this.MinBalanceDecimalControl.Margin = new System.Windows.Forms.Padding(0);
            this.MinBalanceDecimalControl.Name = "MinBalanceDecimalControl";
            this.MinBalanceDecimalControl.Size = new System.Drawing.Size(97, 20);
            this.MinBalanceDecimalControl.TabIndex = 34;
            this.MinBalanceDecimalControl.UpperRange = new decimal(new int[] {
            999999,
            0,
            0,
            131072});
            this.MinBalanceDecimalControl.Value = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            // 
            // MinLateChargeDecimalControl
            // 
            this.MinLateChargeDecimalControl.LowerRange = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.MinLateChargeDecimalControl.Location = new System.Drawing.Point(514, 267);
            this.MinLateChargeDecimalControl.Margin = new System.Windows.Forms.Padding(0);
            this.MinLateChargeDecimalControl.Name = "MinLateChargeDecimalControl";
            this.MinLateChargeDecimalControl.Size = new System.Drawing.Size(97, 20);
            this.MinLateChargeDecimalControl.TabIndex = 32;
            this.MinLateChargeDecimalControl.UpperRange = new decimal(new int[] {
            999999,
            0,
            0,
            131072});
            this.MinLateChargeDecimalControl.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // LateChargeRateDecimalControl
            // 
            this.LateChargeRateDecimalControl.DecimalPlaces = 3;
            this.LateChargeRateDecimalControl.LowerRange = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.LateChargeRateDecimalControl.Location = new System.Drawing.Point(514, 211);
            this.LateChargeRateDecimalControl.Margin = new System.Windows.Forms.Padding(0);
            this.LateChargeRateDecimalControl.Name = "LateChargeRateDecimalControl";
            this.LateChargeRateDecimalControl.Size = new System.Drawing.Size(97, 20);
            this.LateChargeRateDecimalControl.TabIndex = 27;
            this.LateChargeRateDecimalControl.UpperRange = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.LateChargeRateDecimalControl.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // PmtAmtDecimalControl
            // 
            this.PmtAmtDecimalControl.LowerRange = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
            this.PmtAmtDecimalControl.Location = new System.Drawing.Point(165, 264);
            this.PmtAmtDecimalControl.Margin = new System.Windows.Forms.Padding(0);
            this.PmtAmtDecimalControl.Name = "PmtAmtDecimalControl";
            this.PmtAmtDecimalControl.Size = new System.Drawing.Size(100, 20);
            this.PmtAmtDecimalControl.TabIndex = 20;
            this.PmtAmtDecimalControl.UpperRange = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this.PmtAmtDecimalControl.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PmtAmtDecimalControl.Enter += new System.EventHandler(this.PmtAmtDecimalControl_Enter);
            this.PmtAmtDecimalControl.Leave += new System.EventHandler(this.PmtAmtDecimalControl_Leave);
            // 
            // TotalAgreedAmtDecimalControl
            // 
            this.TotalAgreedAmtDecimalControl.LowerRange = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.TotalAgreedAmtDecimalControl.Location = new System.Drawing.Point(165, 208);
            this.TotalAgreedAmtDecimalControl.Margin = new System.Windows.Forms.Padding(0);
            this.TotalAgreedAmtDecimalControl.Name = "TotalAgreedAmtDecimalControl";
            this.TotalAgreedAmtDecimalControl.Size = new System.Drawing.Size(100, 20);
            this.TotalAgreedAmtDecimalControl.TabIndex = 16;
            this.TotalAgreedAmtDecimalControl.UpperRange = new decimal(new int[] {
            2000000000,
            0,
            0,
            131072});
            this.TotalAgreedAmtDecimalControl.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.TotalAgreedAmtDecimalControl.Leave += new System.EventHandler(this.TotalAgreedAmtDecimalControl_Leave);
            // 
            // AnnualFinChargeDecimalControl
            // 
            this.AnnualFinChargeDecimalControl.DecimalPlaces = 3;
            this.AnnualFinChargeDecimalControl.LowerRange = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.AnnualFinChargeDecimalControl.Location = new System.Drawing.Point(165, 180);
            this.AnnualFinChargeDecimalControl.Margin = new System.Windows.Forms.Padding(0);
            this.AnnualFinChargeDecimalControl.Name = "AnnualFinChargeDecimalControl";
            this.AnnualFinChargeDecimalControl.Size = new System.Drawing.Size(100, 20);
            this.AnnualFinChargeDecimalControl.TabIndex = 14;
            this.AnnualFinChargeDecimalControl.UpperRange = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.AnnualFinChargeDecimalControl.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.AnnualFinChargeDecimalControl.Leave += new System.EventHandler(this.AnnualFinChargeDecimalControl_Leave);
            // 
            // PrintBtn
            // 
            this.PrintBtn.Location = new System.Drawing.Point(321, 419);
            this.PrintBtn.Name = "PrintBtn";
            this.PrintBtn.Size = new System.Drawing.Size(75, 23);
            this.PrintBtn.TabIndex = 37;
            this.PrintBtn.Text = "Print";
            this.PrintBtn.UseVisualStyleBackColor = true;
            this.PrintBtn.Click += new System.EventHandler(this.PrintBtn_Click);
            // 
            // creditCardLabel
            // 
            this.creditCardLabel.AutoSize = true;
            this.creditCardLabel.Location = new System.Drawing.Point(99, 322);
            this.creditCardLabel.Name = "creditCardLabel";
            this.creditCardLabel.Size = new System.Drawing.Size(62, 13);
            this.creditCardLabel.TabIndex = 41;
            this.creditCardLabel.Text = "Credit Card:";
            // 
            // savedCardsComboBox
            // 
            this.savedCardsComboBox.DisplayMember = "(none)";
            this.savedCardsComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.savedCardsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.savedCardsComboBox.DropDownWidth = 140;
            this.savedCardsComboBox.FormattingEnabled = true;
            this.savedCardsComboBox.Location = new System.Drawing.Point(165, 318);
            this.savedCardsComboBox.Name = "savedCardsComboBox";
            this.savedCardsComboBox.Size = new System.Drawing.Size(200, 21);
            this.savedCardsComboBox.TabIndex = 42;
            this.savedCardsComboBox.SelectedIndexChanged += new System.EventHandler(this.savedCardsComboBox_SelectedIndexChanged);
            // 
            // creditCardErrorIcon
            // 
            this.creditCardErrorIcon.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.creditCardErrorIcon.ContainerControl = this;
            this.creditCardErrorIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("creditCardErrorIcon.Icon")));
            // 
            // BalanceInfoCtrl
            // 
            this.BalanceInfoCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BalanceInfoCtrl.Location = new System.Drawing.Point(12, 12);
            this.BalanceInfoCtrl.Name = "BalanceInfoCtrl";
            this.BalanceInfoCtrl.Size = new System.Drawing.Size(412, 56);
            this.BalanceInfoCtrl.TabIndex = 0;
            this.BalanceInfoCtrl.TabStop = false;
            this.BalanceInfoCtrl.UseNegativeSign = true;
            // 
            // PAInfoCtrl
            // 
            this.PAInfoCtrl.AmountPastDue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PAInfoCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PAInfoCtrl.BalanceRemaining = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PAInfoCtrl.DueDate = "";
            this.PAInfoCtrl.Interval = "Weekly Payment";
            this.PAInfoCtrl.IntervalPayment = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PAInfoCtrl.Location = new System.Drawing.Point(12, 345);
            this.PAInfoCtrl.MissedPayments = 0;
            this.PAInfoCtrl.Name = "PAInfoCtrl";
            this.PAInfoCtrl.PaymentDue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PAInfoCtrl.RemainingNumOfPayments = 0;
            this.PAInfoCtrl.Size = new System.Drawing.Size(649, 63);
            this.PAInfoCtrl.TabIndex = 35;
            this.PAInfoCtrl.TabStop = false;
            // 
            // AgreementDateDTP
            // 
            this.AgreementDateDTP.Checked = true;
            this.AgreementDateDTP.CustomFormat = "";
            this.AgreementDateDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.AgreementDateDTP.Location = new System.Drawing.Point(165, 123);
            this.AgreementDateDTP.MaxValue = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.AgreementDateDTP.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.AgreementDateDTP.Name = "AgreementDateDTP";
            this.AgreementDateDTP.ShowCheckBox = false;
            this.AgreementDateDTP.Size = new System.Drawing.Size(100, 22);
            this.AgreementDateDTP.TabIndex = 9;
            this.AgreementDateDTP.Value = new System.DateTime(2016, 9, 14, 17, 5, 19, 327);
            this.AgreementDateDTP.Leave += new System.EventHandler(this.AgreementDateDTP_Leave);
            // 
            // FirstPmtDueDTP
            // 
            this.FirstPmtDueDTP.Checked = true;
            this.FirstPmtDueDTP.CustomFormat = "";
            this.FirstPmtDueDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.FirstPmtDueDTP.Location = new System.Drawing.Point(165, 235);
            this.FirstPmtDueDTP.MaxValue = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.FirstPmtDueDTP.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.FirstPmtDueDTP.Name = "FirstPmtDueDTP";
            this.FirstPmtDueDTP.ShowCheckBox = false;
            this.FirstPmtDueDTP.Size = new System.Drawing.Size(100, 22);
            this.FirstPmtDueDTP.TabIndex = 18;
            this.FirstPmtDueDTP.Value = new System.DateTime(2016, 9, 14, 17, 5, 19, 327);
            this.FirstPmtDueDTP.ValueChanged += new System.EventHandler(this.FirstPmtDueDTP_ValueChanged);
            // 
            // ViewCreatePaymentAgreement
            // 
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(673, 455);
            this.ControlBox = false;
            this.Controls.Add(this.savedCardsComboBox);
            this.Controls.Add(this.creditCardLabel);
            this.Controls.Add(this.GracePeriodUpDown);
            this.Controls.Add(this.PaymentCountUpDown);
            this.Controls.Add(this.EditLastPmtBtn);
            this.Controls.Add(this.BillingTypeCB);
            this.Controls.Add(this.BalanceInfoCtrl);
            this.Controls.Add(this.LastPmtTB);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.CopyAgreementBtn);
            this.Controls.Add(this.AgreementNotesBtn);
            this.Controls.Add(this.GuarNotesBtn);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TermsBtn);
            this.Controls.Add(this.PAInfoCtrl);
            this.Controls.Add(this.AgreementDateDTP);
            this.Controls.Add(this.MinBalanceDecimalControl);
            this.Controls.Add(this.MinLateChargeDecimalControl);
            this.Controls.Add(this.LateChargeRateDecimalControl);
            this.Controls.Add(this.MinBalanceLbl);
            this.Controls.Add(this.MinLateChargeLbl);
            this.Controls.Add(this.GracePeriodLbl);
            this.Controls.Add(this.LateChargeRateLbl);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.EnterPaymentBtn);
            this.Controls.Add(this.PrintBtn);
            this.Controls.Add(this.ClearBtn);
            this.Controls.Add(this.FirstPmtDueDTP);
            this.Controls.Add(this.PmtAmtDecimalControl);
            this.Controls.Add(this.TotalAgreedAmtDecimalControl);
            this.Controls.Add(this.LateChargeChkB);
            this.Controls.Add(this.AnnualFinChargeDecimalControl);
            this.Controls.Add(this.IntervalCB);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ViewCreatePaymentAgreement";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Billing / Payment Agreement Information";
            ((System.ComponentModel.ISupportInitialize)(this.PaymentCountUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GracePeriodUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditCardErrorIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
