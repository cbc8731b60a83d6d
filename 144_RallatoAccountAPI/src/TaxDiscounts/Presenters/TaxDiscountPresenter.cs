/*
 * Drives the tax/discount dialog: it fills the view, turns each view event into a recalculation of
 * an ITaxDiscount, then refreshes warnings and the Save button. Calculation reads the view state,
 * then either reloads procedures (those on a chosen date, or those selected before the dialog
 * opened) or recalculates the current ones. A nested allocation presenter owns the provider and
 * family-member choices, and the ITaxDiscountDao supplies definitions, server time and
 * transactions. OnInteractionStart and OnInteractionFinished subscribe and unsubscribe the same
 * six view events, and Save applies the discount only after a final recalculation.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Rallato.AccountAPI.Calculators;
using Rallato.AccountAPI.Payments;
using Rallato.AccountAPI.TaxDiscounts.Business;
using Rallato.AccountAPI.TaxDiscounts.Views;
using Rallato.Common;
using Rallato.Common.Finance;
using Rallato.Common.MVPCore;
using Rallato.POAssist;
using Rallato.POAssist.Account;

namespace Rallato.AccountAPI.TaxDiscounts.Presenters
{
    internal class TaxDiscountPresenter : Presenter<ITaxDiscountView>
    {
        protected readonly ITransactionPatient _currentPatient;
        protected readonly ITaxDiscountDao _data;
        protected readonly IFamilyMembersProvider _familyMembersProvider;
        /// <summary>
        /// Fixed at construction; CalculateFor always reuses this list.
        /// </summary>
        protected readonly ReadOnlyCollection<ITaxDiscountProcedure> _selectedProcedures;
        protected readonly IOptionsProviderService _optionsProvider;

        /// <summary>
        /// Set once at construction and never updated, unlike _anyProceduresOnDate, which each
        /// on-date reload refreshes.
        /// </summary>
        protected readonly bool _anySelectedProcedures;
        protected bool _anyProceduresOnDate;
        
		/// <summary>
		/// Guards UpdateView against re-entry while view changes it makes may raise further events.
		/// </summary>
		protected bool _isViewUpdating;

		#region Constructors and initializers
		/// <summary>
		/// Default path: the chained constructor runs first with null collaborators, then this body
		/// creates a TaxDiscount for the current patient's guarantor and the allocation presenter
		/// and registers the latter as nested.
		/// </summary>
		internal TaxDiscountPresenter(
            ITaxDiscountView view,
            ITransactionPatient currentPatient,
            IDefaultPaymentOptions paymentOptions,
            IOptionsProviderService optionsProvider,
            ITaxDiscountDao data,
            IFamilyMembersProvider familyMembersProvider,
            IEnumerable<ITaxDiscountProcedure> selectedProcedures)
            : this(
                view,
                currentPatient,
                paymentOptions,
                optionsProvider,
                data,
                familyMembersProvider,
                selectedProcedures,
                taxDiscount: null,
                allocationSelectionPresenter: null)
        {
            TaxDiscount = new TaxDiscount(_currentPatient.Guarantor, _data);

            AllocationSelectionPresenter = new TaxDiscountAllocationSelectionPresenter(
                View.SplitAllocationSelectionView,
                _data,
                _familyMembersProvider,
                paymentOptions);

            NestedPresenters.Add(AllocationSelectionPresenter);
        }

        /// <summary>
        /// Lets subclasses inject their own discount and allocation presenter; selectedProcedures
        /// must not be null because ToList is called on it.
        /// </summary>
        protected TaxDiscountPresenter(
            ITaxDiscountView view,
            ITransactionPatient currentPatient,
            IDefaultPaymentOptions paymentOptions,
            IOptionsProviderService optionsProvider,
            ITaxDiscountDao data,
            IFamilyMembersProvider familyMembersProvider,
            IEnumerable<ITaxDiscountProcedure> selectedProcedures,
            ITaxDiscount taxDiscount,
            TaxDiscountAllocationSelectionPresenter allocationSelectionPresenter)
            : base(view)
        {
            _currentPatient = currentPatient;
            _familyMembersProvider = familyMembersProvider;
            _data = data;
            _optionsProvider = optionsProvider;
            _selectedProcedures = selectedProcedures.ToList().AsReadOnly();
            _anySelectedProcedures = _selectedProcedures?.Any() ?? false;

            AllocationSelectionPresenter = allocationSelectionPresenter;
            TaxDiscount = taxDiscount;

            if (allocationSelectionPresenter != null)
            {
                NestedPresenters.Add(allocationSelectionPresenter);
            }
		}
		#endregion

		#region Properties
		public bool IsFamilyContext { get; set; }

        protected ITaxDiscount TaxDiscount { get; set; }

        protected TaxDiscountAllocationSelectionPresenter AllocationSelectionPresenter { get; set; }
		#endregion

		#region Public Methods
		/// <summary>
		/// Subscribes before InitializeView, then calculates with a reload so the on-date
		/// procedures are loaded before any user input.
		/// </summary>
		public override void OnInteractionStart()
        {
            base.OnInteractionStart();

            View.ShowCreditBalanceWarningRequest += OnViewShowCreditBalanceWarningRequest;
            View.ProceduresDateChanged += OnViewProceduresDateChanged;
            View.AllocationChanged += OnViewAllocationChanged;
            View.DefinitionChanged += OnViewDefinitionChanged;
            View.CalculateForOptionChanged += OnViewCalculateForOptionChanged;
            View.Save += OnViewSave;

            InitializeView();
            CalculateTaxDiscounts(true);
        }

        /// <summary>
        /// Unsubscribes exactly the handlers added in OnInteractionStart; a handler added there
        /// must be removed here too, or the view keeps calling this presenter.
        /// </summary>
        public override void OnInteractionFinished(DialogResult dialogResult)
        {
            base.OnInteractionFinished(dialogResult);
            
            View.ShowCreditBalanceWarningRequest -= OnViewShowCreditBalanceWarningRequest;
            View.ProceduresDateChanged -= OnViewProceduresDateChanged;
            View.AllocationChanged -= OnViewAllocationChanged;
            View.DefinitionChanged -= OnViewDefinitionChanged;
            View.CalculateForOptionChanged -= OnViewCalculateForOptionChanged;
            View.Save -= OnViewSave;
        }
		#endregion

		#region Protected Methods
		#region Event Handlers
		/// <summary>
		/// Assumes the view raises this request with ViewActionRequestEventArgs&lt;object&gt;; any
		/// other args type makes the cast throw.
		/// </summary>
		protected virtual void OnViewShowCreditBalanceWarningRequest(object sender, ViewActionRequestEventArgs args)
        {
            ((ViewActionRequestEventArgs<object>)args).CanProceed = ShowCreditBalanceWarning();
        }

        void OnViewShowZeroAmountWarningRequest(object sender, ViewActionRequestEventArgs args)
        {
            ((ViewActionRequestEventArgs<object>)args).CanProceed = ShowZeroAmountWarning();
        }

        protected virtual void OnViewProceduresDateChanged(object sender, ViewEventArgs args)
        {
            CalculateTaxDiscounts(true);
            UpdateView();
        }

        protected virtual void OnViewCalculateForOptionChanged(object sender, ViewEventArgs args)
        {
            CalculateTaxDiscounts(true);
            UpdateView();
        }

        /// <summary>
        /// Reloads only when the charge/credit kind changes. Example: the first selection compares
        /// false or true with null and reloads; changing between two credit definitions only
        /// recalculates the current procedures.
        /// </summary>
        protected virtual void OnViewDefinitionChanged(object sender, ViewEventArgs args)
        {
            var needsRecalculate = View.SelectedDefinition != null &&
                View.SelectedDefinition?.IsChargeType != TaxDiscount.Definition?.IsChargeType;

            // The allocation defaults differ for charges and credits, so they are reset before
            // recalculating with the new kind.
            if (needsRecalculate)
            {
                if (View.SelectedDefinition?.IsChargeType ?? false)
                {
                    AllocationSelectionPresenter.ApplyChargeAllocationDefaults(_currentPatient, IsFamilyContext);
                }
                else
                {
                    AllocationSelectionPresenter.ApplyCreditAllocationDefaults(_currentPatient, IsFamilyContext);
                }
            }

            CalculateTaxDiscounts(needsRecalculate);
            UpdateView();
        }

        protected virtual void OnViewAllocationChanged(object sender, ViewEventArgs args)
        {
            CalculateTaxDiscounts(true);
            UpdateView();
        }

        /// <summary>
        /// Recalculates without reloading so the latest date, note, definition and allocation are
        /// used, then applies the result.
        /// </summary>
        protected virtual void OnViewSave(object sender, ViewEventArgs args)
        {
            if (!CanApplyTaxDiscount()) 
            { 
                return;
            }

            CalculateTaxDiscounts(false);

            TaxDiscount.Apply();
        }
        #endregion
        
        /// <summary>
        /// Copies the view state into TaxDiscount before calculating; provider and patient are
        /// overwritten only when something is selected, so earlier values stay otherwise.
        /// </summary>
        protected virtual void CalculateTaxDiscounts(bool reloadProceduers)
        {
            if (View.SplitAllocationSelectionView.SelectedProvider != null)
	        {
		        TaxDiscount.ProviderId = View.SplitAllocationSelectionView.SelectedProvider.ID;
	        }

            if (View.SplitAllocationSelectionView.SelectedFamilyMember != null)
            {
                TaxDiscount.PatientId = View.SplitAllocationSelectionView.SelectedFamilyMember.ID;
            }

            TaxDiscount.Date = View.Date;
            TaxDiscount.Note = View.Note;
            TaxDiscount.AllocationType = View.SplitAllocationSelectionView.PaymentAllocationType;
            TaxDiscount.Definition = View.SelectedDefinition;
            // With no provider selected the ?? yields false, choosing ApplyToSpecificProvider; ??
            // binds tighter than ?:, so the flag alone picks the split type.
            TaxDiscount.ProviderSplitType = View.SplitAllocationSelectionView.SelectedProvider?.IsSplitByProviderItem ?? false
                ? TaxDiscountProviderSplitType.SplitByProvider
                : TaxDiscountProviderSplitType.ApplyToSpecificProvider;

            if (reloadProceduers)
            {
                if (View.CalculateForOption == TaxDiscountCalculateForOption.ProceduresOnDate)
                {
                    TaxDiscount.CalculateOnDate(View.ProceduresDate);
                    // Recorded here because CanApplyTaxDiscount and UpdateView read it to decide
                    // whether saving is possible on-date.
                    _anyProceduresOnDate = TaxDiscount.Procedures.Any();
                }
                else
                {
                    TaxDiscount.CalculateFor(_selectedProcedures);
                }
            }
            else
            {
                TaxDiscount.Calculate();
            }
        }

        /// <summary>
        /// Sets the dialog's starting state inside a view suspension: definitions come from the DAO
        /// cache, both dates start at the server date, and the options and Save stay disabled until
        /// a definition is chosen.
        /// </summary>
        protected virtual void InitializeView()
        {
            using (View.Suspend())
            {
                View.Title = TaxDiscountViewWording.Ledger;
                View.HelpMessage = TaxDiscountViewWording.Ledger;
                View.DefinitionsHeaderText = TaxDiscountViewWording.Ledger;
                View.UnselectedDefinitionWarning = TaxDiscountViewWording.Ledger;

                View.Definitions = _data.LoadTaxDiscountTypes(true).ToList();
                View.Date = View.ProceduresDate = _data.GetServerDateTime().Date;
                View.CalculateForOption = TaxDiscountCalculateForOption.ProceduresOnDate;
                View.IsNotesExpanded = false;

                View.CanChangeCalculateForOption = false;
                View.CanChangeAllocationOption = false;
                View.IsUnselectedDefinitionWarningVisible = true;
                View.CanSave = false;
            }
        }

        /// <summary>
        /// Shows only the warning that fits the current calculate-for option and enables Save only
        /// when a definition and matching procedures exist and the amounts are not all zero.
        /// </summary>
        protected virtual void UpdateView()
        {
			if (_isViewUpdating)
			{
                return;
			}
			try
			{
				// Suspend is paired with Resume in finally, so the view resumes and the guard
				// resets even if an update throws.
				View.Suspend();
				_isViewUpdating = true;

				var isDefinitionSelected = View.SelectedDefinition != null;

				if (View.CalculateForOption == TaxDiscountCalculateForOption.SelectedProcedures)
				{
					// In selected-procedures mode the warning appears only once a definition is
					// chosen and nothing was selected before the dialog opened.
					View.IsSelectedProceduresWarningVisible = isDefinitionSelected && !_anySelectedProcedures;
					View.IsProceduresDatedWarningVisible = false;
				}
				else
				{
					View.IsSelectedProceduresWarningVisible = false;
					View.IsProceduresDatedWarningVisible = isDefinitionSelected && !_anyProceduresOnDate;
				}
				View.IsUnselectedDefinitionWarningVisible = !isDefinitionSelected;
				View.CanChangeCalculateForOption = isDefinitionSelected;
				View.CanChangeAllocationOption = isDefinitionSelected;
				
				// All-zero amounts block saving even when CanApplyTaxDiscount would allow it.
				if (ShowZeroAmountWarning())
				{
					View.IsZeroAmountWarningVisible = true;
					View.CanSave = false;
				}
				else
				{
					View.IsZeroAmountWarningVisible = false;
					View.CanSave = CanApplyTaxDiscount();
				}
			}
			finally
			{
				View.Resume();
				_isViewUpdating = false;
			}
		}

        /// <summary>
        /// True only when a definition is chosen and the current mode has procedures: the on-date
        /// flag for ProceduresOnDate, the constructor's selection flag otherwise.
        /// </summary>
        protected virtual bool CanApplyTaxDiscount()
        {
            return View.SelectedDefinition != null &&
                (View.CalculateForOption == TaxDiscountCalculateForOption.ProceduresOnDate
                    ? _anyProceduresOnDate
                    : _anySelectedProcedures);
        }

        /// <summary>
        /// Empty entries give false, so the zero-amount warning needs at least one entry.
        /// </summary>
        private bool ShowZeroAmountWarning()
        {
            return TaxDiscount.Entries.Any() && TaxDiscount.Entries.All(e => e.Amount == 0);            
        }

        /// <summary>
        /// Warns only when applying a credit would turn a non-negative balance negative; split
        /// allocations, charge definitions and a disabled retail option never warn.
        /// </summary>
        private bool ShowCreditBalanceWarning()
        {
            if (View.SplitAllocationSelectionView.PaymentAllocationType.IsSplitType() || 
                View.SelectedDefinition?.IsChargeType == true)
            {
                return false;
            }

            decimal taxDiscountAmount = 0;

            if (_optionsProvider.GetOptionValue(OptionKey._RetailProduct, defaultValue: false))
            {
                if (View.SplitAllocationSelectionView.SelectedProvider == null)
                {
                    return false;
                }

                var selectedProviderId = View.SplitAllocationSelectionView.SelectedProvider.ID;
                // Selecting the provider set as the common provider option skips the check.
                var commonProviderId = _optionsProvider.GetOptionValue(OptionKey._CommonProvider, string.Empty);
                if (selectedProviderId == commonProviderId)
                {
                    return false;
                }

                // Family-account allocation uses 0 as its marker, which later selects the family
                // balance instead of one patient's.
                var selectedPatientId = View.SplitAllocationSelectionView.PaymentAllocationType.IsFamilyAccountAllocation()
                    ? 0
                    : View.SplitAllocationSelectionView.SelectedFamilyMember.ID;

                // Entry amounts are negated and summed; entries of 10 and 20 give -30.
                TaxDiscount.Entries.ForEach(e => taxDiscountAmount += e.Amount * -1);

                var entries = _data.LoadTransactionsFor(selectedProviderId, _currentPatient.GuarantorId);

                decimal balance = 0;
                if (selectedPatientId == 0)
                {
                    balance = TransactionBalanceCalculator.CalculateForFamily(entries);
                }
                else
                {
                    balance = TransactionBalanceCalculator.CalculateForPatient(entries, selectedPatientId);
                }

                // Example: balance 20 with taxDiscountAmount -30 gives -10, so the warning shows;
                // a balance already below 0 never warns.
                if (balance >= 0 && (balance + taxDiscountAmount) < 0)
                {
                    return true;
                }
            }

            return false;
        }
		#endregion
	}
}
