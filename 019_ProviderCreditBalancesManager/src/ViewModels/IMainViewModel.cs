/*
 * Main screen contract. Balances holds one IProviderBalanceInfo per guarantor and is exposed next
 * to LoadDataAsync. The family counts, PercentDone and IsLoading sit beside CancelCommand and
 * RefreshCommand. The other commands cover clipboard copies, allocation, setup, switching, help,
 * about and exit. SelectedBalanceInfo names the current entry.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using ProviderCreditBalancesManager.Models;
using ProviderCreditBalancesManager.Business;

namespace ProviderCreditBalancesManager.ViewModels
{
    public interface IMainViewModel
    {
        /// <summary>
        /// Typed as an ObservableCollection, so bound views observe items being added or removed.
        /// </summary>
        ObservableCollection<IProviderBalanceInfo> Balances { get; }
        ObservableCollection<Provider> AllProviders { get; }
        Task LoadDataAsync();
        bool IsAllProvidersSelected { get; }
        ICommand ExitCommand { get; }
        ICommand CopySelectedToClipboardCommand { get; }
        ICommand CopyAllToClipboardCommand { get; }
        ICommand AboutCommand { get; }
        ICommand HelpCommand { get; }
        int FamiliesProcessed { get; }
        int FamiliesTotal { get; }
        int FamiliesWithBalanceCount { get; }
        ICommand AllocateCommand { get; }
        bool IsLoading { get; }
        ICommand RefreshCommand { get; }
        ICommand ViewSetupCommand { get; }
        ICommand SwitchToCommand { get; }
        int PercentDone { get; }
        ICommand CancelCommand { get; }
        bool HasIncorrectProviders { get; }
        IProviderBalanceInfo SelectedBalanceInfo { get; }
    }
}
