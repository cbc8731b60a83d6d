/*
 * Supplies a fixed main-view state with four sample guarantor balances in place of the live view
 * model. Only the data properties carry values: AllProviders is never assigned and stays null, and
 * IsAllProvidersSelected is always false. Every command getter and LoadDataAsync throw
 * NotImplementedException, so nothing bound to them can run.
 */
namespace ProviderCreditBalancesManager.DesignTimeData {
    using ProviderCreditBalancesManager.Business;
    using ProviderCreditBalancesManager.Models;
    using ProviderCreditBalancesManager.ViewModels;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;

    class MainViewDesignTimeData : IMainViewModel {

        public MainViewDesignTimeData() {
            Balances = new ObservableCollection<IProviderBalanceInfo>();

            // The four samples cover a positive, a negative and a nine-digit balance, four
            // different statuses, and billing type 5 used twice.
            Balances.Add(new ProviderBalanceDesignTimeData()
            {
                GuarantorName = "Sample, Jordan",
                Status = "Patient",
                Balance = 150
                , BillingType = 5
            });

            Balances.Add(new ProviderBalanceDesignTimeData()
            {
                GuarantorName = "Sample, Morgan",
                Status = "Archived",
                Balance = -150,
                BillingType = 1
            });

            Balances.Add(new ProviderBalanceDesignTimeData()
            {
                GuarantorName = "Example, Casey",
                Status = "Non-Patient",
                Balance = 250,
                BillingType = 18
            });

            Balances.Add(new ProviderBalanceDesignTimeData()
            {
                GuarantorName = "Demo, Taylor",
                Status = "Inactive",
                Balance = 255678910,
                BillingType = 5
            });

            // ElementAt(1) picks the second entry added, the negative-balance "Sample, Morgan"
            // row.
            SelectedBalanceInfo = this.Balances.ElementAt(1);
            FamiliesTotal = this.Balances.Count;
            // Integer division of the four entries gives 4 / 2 = 2 families processed.
            FamiliesProcessed = FamiliesTotal / 2;
            // Set by hand to 2 and not counted from Balances, where all four entries have a
            // nonzero balance.
            FamiliesWithBalanceCount = 2;
            // Loading at 50 percent shows the view in its in-progress state rather than its
            // finished state.
            IsLoading = true;
            PercentDone = 50;
        }

        public ObservableCollection<IProviderBalanceInfo> Balances { get; }

        public ObservableCollection<Provider> AllProviders { get; }

        public bool IsAllProvidersSelected { get; }
        public int FamiliesProcessed { get; set; }
        public int FamiliesTotal { get; set; }
        public int FamiliesWithBalanceCount { get; set; }
        public bool IsLoading { get; set; }
        public int PercentDone { get; set; }
        public bool HasIncorrectProviders { get; set; }
        public IProviderBalanceInfo SelectedBalanceInfo { get; set; }

        public ICommand AllocateCommand => throw new NotImplementedException();

        public ICommand HelpCommand => throw new NotImplementedException();

        public ICommand AboutCommand => throw new NotImplementedException();

        public ICommand CopyAllToClipboardCommand => throw new NotImplementedException();

        public ICommand ExitCommand => throw new NotImplementedException();

        public ICommand ViewSetupCommand => throw new NotImplementedException();

        public ICommand SwitchToCommand => throw new NotImplementedException();

        public ICommand CopySelectedToClipboardCommand => throw new NotImplementedException();

        public ICommand RefreshCommand => throw new NotImplementedException();

        public ICommand CancelCommand => throw new NotImplementedException();

        public System.Threading.Tasks.Task LoadDataAsync() {
            throw new NotImplementedException();
        }
    }
}
