/*
 * Backs a referral picker dialog. LoadReferralsCommand takes an EReferralType, loads all
 * referrals, keeps those of that type and appends a view model for each to Referrals. Result hands
 * back the name of the chosen referral.
 */
using Rallato.Common.Referral;
using Rallato.Common.Repository;
using Rallato.Controls.WPF.Dialogs;
using Rallato.Controls.WPF.MVVM;
using Rallato.Controls.WPF.MVVM.Generic;
using Report.Common.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Report.Common.ViewModels
{
    public class ReferralSelectionViewModel : BaseViewModel, IDialogResultSource
    {
        private readonly IUnitOfWork _unitOfWork;
        private ReferralViewModel _referralViewModel;

        public ReferralSelectionViewModel(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
            Referrals = new ObservableCollection<ReferralViewModel>();
            LoadReferralsCommand = new RelayCommand<EReferralType>(LoadReferrals);
        }

        public ObservableCollection<ReferralViewModel> Referrals { get; }

        public ReferralViewModel SelectedReferral
        {
            get => _referralViewModel;
            set => SetValue(ref _referralViewModel, value);
        }

        public ICommand LoadReferralsCommand { get; }

        /// <summary>
        /// Reads SelectedReferral.Name directly, so a referral must be selected before the dialog
        /// result is read.
        /// </summary>
        public object Result => SelectedReferral.Name;

        private void LoadReferrals(EReferralType type)
        {
            // Filtering happens in memory after LoadAll, and Referrals is not cleared, so running
            // the command again appends to the existing items.
            var referals = _unitOfWork.GetRepository<Referral>().LoadAll().Where(r => r.Type == type);
            foreach (var referral in referals)
            {
                Referrals.Add(new ReferralViewModel(referral));
            }
        }
    }
}
