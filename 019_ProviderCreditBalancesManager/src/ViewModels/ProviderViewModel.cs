/*
 * Wraps a Provider for display, passing its id, name, title, status and inactive flag straight
 * through, and adds an IsSelected flag whose changes are raised through the base class's Set.
 */
using ProviderCreditBalancesManager.Models;
using ProviderCreditBalancesManager.MVVMCore;

namespace ProviderCreditBalancesManager.ViewModels
{
    public class ProviderViewModel : ViewModelBase, IProviderViewModel
    {
        private readonly Provider _provider;
        private bool _isSelected;

        public ProviderViewModel(Provider provider)
        {
            _provider = provider;
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(ref _isSelected, value); }
        }

        public bool IsInactive => _provider.IsInactive;
        public string Id => _provider.Id;
        public string Name => _provider.Name;
        public string Title => _provider.Title;
        public string Status => _provider.Status;
    }
}
