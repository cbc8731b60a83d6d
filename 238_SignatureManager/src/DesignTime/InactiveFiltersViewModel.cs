/*
 * Design-time subclass of the inactive filters view model that starts with the provider selection
 * shown.
 */
namespace SignatureManager.DesignTime
{
    using SignatureManager.ViewModels;

    public class InactiveFiltersViewModel : SignatureManager.ViewModels.InactiveFiltersViewModel
    {
        public InactiveFiltersViewModel()
        {
            this.ShowSelectProviders = true;
        }
    }
}
