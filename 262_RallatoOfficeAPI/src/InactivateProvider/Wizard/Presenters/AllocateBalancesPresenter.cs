/*
 * Lets the user choose offsetting charge and credit adjustment types for the provider's balances
 * during inactivation. It hosts the account-settings allocate-balances presenter as a nested
 * presenter and passes itself as that presenter's data source. The data source methods read from
 * and write to the shared inactivation context. Adjustment types are reloaded from the unit of
 * work on each navigation to the page. Each selection change saves to the context and recomputes
 * whether Next is enabled.
 */
using System.Collections.Generic;
using System.Linq;
using Rallato.AccountAPI.Settings.Models;
using Rallato.AccountAPI.Settings.Presenters;
using Rallato.AccountAPI.Settings.Views;
using Rallato.Common.Finance;
using Rallato.Common.MVPCore;
using Rallato.Common.Repository;
using Rallato.Office.API.InactivateProvider.Models;
using AdjustmentType = Rallato.Office.API.InactivateProvider.Models.AdjustmentType;
using Rallato.Office.API.InactivateProvider.Wizard.ViewModels;

namespace Rallato.Office.API.InactivateProvider.Wizard.Presenters
{
    /// <summary> The allocate balance wizard page presenter. </summary>
    public class AllocateBalancesPresenter
        : WizardPagePresenter<IWizardPageView>, IAllocateBalanceSettingDataSource
    {
        #region Fields

        private readonly IUnitOfWork _unitOfWork;

        private readonly IAllocateBalanceSettingDataSource _settingDataSource;

        private List<IAdjustmentType> _adjustmentTypes;

        private IInactivateProviderContext _context;

        #endregion

        /// <summary> Initializes a new instance of the <see cref="AllocateBalancesPresenter" /> class. </summary>
        /// <param name="view"> The wizard page view. </param>
        public AllocateBalancesPresenter(IWizardPageView view, IUnitOfWork unitOfWork)
            : base(view)
        {
            // The data source members are explicit interface implementations, so they are reached
            // through this field rather than directly on the class.
            _settingDataSource = this;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Filled by Load for the nested presenter; Save takes the selection from the view instead.
        /// </summary>
        int IAllocateBalanceSettingDataSource.ChargeAdjustmentTypeId { get; set; }

        int IAllocateBalanceSettingDataSource.CreditAdjustmentTypeId { get; set; }

        bool IAllocateBalanceSettingDataSource.IsItemizeAllocationOffsettingEnabled { get; set; }

        public override void OnInteractionStart()
        {
            base.OnInteractionStart();

            // prepare AdjustmentTypeSelectionView
            IAllocateBalancesView adjustmentTypeSelectionView = View.GetNestedView<IAllocateBalancesView>();
            // Fully qualified because this class has the same name as the nested settings
            // presenter.
            Rallato.AccountAPI.Settings.Presenters.AllocateBalancesPresenter presenter =
                new AccountAPI.Settings.Presenters.AllocateBalancesPresenter(adjustmentTypeSelectionView, _settingDataSource);
            NestedPresenters.Add(presenter);
            adjustmentTypeSelectionView.AdjustmentTypeChanged += OnAdjustmentTypeSelectionChanged;

            presenter.OnInteractionStart();
        }

        public override void OnNavigatedTo(object dataContext)
        {
            base.OnNavigatedTo(dataContext);

            // Loaded before the context check, so the list exists even when dataContext is not an
            // inactivation context.
            LoadAdjustmentTypes();

            _context = dataContext as IInactivateProviderContext;
            if (_context != null)
            {
                View.DataContext = new InactivateProviderViewModel(_context);

                // UpdateCanNext only acts once DataContext holds the view model, so it must follow
                // the assignment above.
                UpdateCanNext();
            }
        }

        void IAllocateBalanceSettingDataSource.Load()
        {
            // Relies on _context set by OnNavigatedTo; an unset adjustment type becomes id 0.
            _settingDataSource.ChargeAdjustmentTypeId = _context.OffsettingChargeAdjustmentType?.Id ?? 0;
            _settingDataSource.CreditAdjustmentTypeId = _context.OffsettingCreditAdjustmentType?.Id ?? 0;
        }

        IList<IAdjustmentType> IAllocateBalanceSettingDataSource.LoadAdjustmentTypes()
        {
            // Returns the list from the latest navigation; it is null before OnNavigatedTo runs.
            return _adjustmentTypes;
        }

        void IAllocateBalanceSettingDataSource.Save()
        {
            var view = View.GetNestedView<IAllocateBalancesView>();
            if (_context != null && view != null)
            {
                _context.OffsettingChargeAdjustmentType = view.ChargeAdjustment;
                _context.OffsettingCreditAdjustmentType = view.CreditAdjustment;
            }
        }

        protected virtual void OnAdjustmentTypeSelectionChanged(object sender, ViewEventArgs e)
        {
            // Save runs first because UpdateCanNext reads the context that Save updates.
            _settingDataSource.Save();
            UpdateCanNext();
        }

        protected virtual void LoadAdjustmentTypes()
        {
            // OfType both filters and casts, so loaded items that do not implement IAdjustmentType
            // are dropped.
            _adjustmentTypes = _unitOfWork.GetRepository<AdjustmentType>().LoadAll().OfType<IAdjustmentType>().ToList();
        }

        protected virtual void UpdateCanNext()
        {
            if (View.DataContext is InactivateProviderViewModel viewModel && _context != null)
            {
                // For example, a charge type set with the credit type still null gives CanNext
                // false.
                viewModel.CanNext = _context.OffsettingChargeAdjustmentType != null && _context.OffsettingCreditAdjustmentType != null;
            }
        }
    }
}
