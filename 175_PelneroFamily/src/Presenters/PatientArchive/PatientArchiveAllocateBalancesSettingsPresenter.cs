/*
 * Drives the wizard page where the charge and credit adjustment types for offsetting are picked.
 * The presenter serves as the data source of a nested AllocateBalancesPresenter by passing itself
 * in, and its two adjustment type properties read and write the selections on the nested view. On
 * arrival it reads the type ids from the archive context and enables Next only when both are set.
 * On leaving, it stores the view's selections back into the context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelnero.Billing.Adjustments.API;
using Pelnero.Family.Business;
using Pelnero.Family.Data;
using Pelnero.Family.Models;
using Pelnero.Family.Views.PatientArchive;
using Rallato.AccountAPI.Settings.Models;
using Rallato.AccountAPI.Settings.Presenters;
using Rallato.Common.Finance;
using Rallato.Common.MVPCore;
using Rallato.Config;
using Rallato.Config.OptionEnums;
using Rallato.DataServices.Finance;

namespace Pelnero.Family.Presenters.PatientArchive
{
    internal class PatientArchiveAllocateBalancesSettingsPresenter : WizardPagePresenter<IPatientArchiveAllocateBalancesSettingsView>, IAllocateBalanceSettingDataSource
    {
        private IPatientArchiveUnitOfWork _unitOfwork;
        private IAllocateBalanceSettingDataSource _dataSource;

        #region Constructors

        /// <summary>
        /// Builds its own PatientArchiveUnitOfWork when none is supplied.
        /// </summary>
        public PatientArchiveAllocateBalancesSettingsPresenter(IPatientArchiveAllocateBalancesSettingsView view)
            : this(view, new PatientArchiveUnitOfWork())
        {
        }

        public PatientArchiveAllocateBalancesSettingsPresenter(IPatientArchiveAllocateBalancesSettingsView view, IPatientArchiveUnitOfWork unitOfwork)
            : base(view)
        {            
            NestedPresenters.Add(new AllocateBalancesPresenter(view.AllocateBalancesView, this));

            // The id properties are explicit interface members, reachable only through an
            // interface reference, so this field holds the presenter typed as its data source.
            _dataSource = this;
            _unitOfwork = unitOfwork;
        }

        #endregion

        #region IAllocateBalanceSettingDataSource Members

        int IAllocateBalanceSettingDataSource.ChargeAdjustmentTypeId { get; set; }
        int IAllocateBalanceSettingDataSource.CreditAdjustmentTypeId { get; set; }

        public IAdjustmentType ChargeAdjustmentType
        {
            get { return View.AllocateBalancesView.ChargeAdjustment; }
            set { View.AllocateBalancesView.ChargeAdjustment = value; }
        }

        public IAdjustmentType CreditAdjustmentType
        {
            get { return View.AllocateBalancesView.CreditAdjustment; }
            set { View.AllocateBalancesView.CreditAdjustment = value; }
        }

        public bool IsItemizeAllocationOffsettingEnabled
        {
            // Itemized offsetting is reported as off, and setting it throws NotSupportedException.
            get { return false; }
            set { throw new System.NotSupportedException(); }
        }

        void IAllocateBalanceSettingDataSource.Load()
        {
        }

        public void Save()
        {
        }

        public IList<IAdjustmentType> LoadAdjustmentTypes()
        {
            // Loads every adjustment type through the unit of work and returns them as a new list
            // of IAdjustmentType.
            return _unitOfwork.AdjustmentTypes.LoadAll().ToList<IAdjustmentType>();
        }

        #endregion

        #region Overrides


        public override void OnNavigatedTo(object dataContext)
        {
            base.OnNavigatedTo(dataContext);

            View.AllocateBalancesView.IsItemizeAllocationAdjustmentsVisible = false;
            // The handler is added on each arrival and removed in OnNavigatedFrom, so one visit
            // holds one handler.
            View.AllocateBalancesView.AdjustmentTypeChanged += OnAdjustmentTypeChanges;       

            IPatientArchiveContext context = dataContext as IPatientArchiveContext;
            if (context != null)
            {
                // A type missing from the context becomes id 0, and Next stays disabled until both
                // ids are non-zero; a null context leaves Next as it was.
                _dataSource.ChargeAdjustmentTypeId = context.OffsettingChargeAdjustmentType?.Id ?? 0;
                _dataSource.CreditAdjustmentTypeId = context.OffsettingCreditAdjustmentType?.Id ?? 0;

                View.IsNextEnabled = _dataSource.ChargeAdjustmentTypeId != 0 && _dataSource.CreditAdjustmentTypeId != 0;
                
            }
        }

        private void OnAdjustmentTypeChanges(object sender, ViewEventArgs e)
        {
            // After a change, Next depends on the view's current selections, not on the stored
            // ids.
            View.IsNextEnabled = ChargeAdjustmentType != null && CreditAdjustmentType != null;
        }

        public override void OnNavigatedFrom(object dataContext)
        {
            base.OnNavigatedFrom(dataContext);

            View.AllocateBalancesView.AdjustmentTypeChanged -= OnAdjustmentTypeChanges;

            IPatientArchiveContext context = dataContext as IPatientArchiveContext;
            if (context != null)
            {
                // Null selections are written as they are, which clears the context's types.
                context.OffsettingChargeAdjustmentType = ChargeAdjustmentType;
                context.OffsettingCreditAdjustmentType = CreditAdjustmentType;
            }
        }

        #endregion
    }
}
