namespace SignatureManager.ViewModels
{
    using System.Linq;

    using Rallato.Common.Helpers;
    using Rallato.Controls.WPF.Shared.ViewModels;

    public partial class ProvidersFilterViewModel
    {
        /// <summary>
        /// Rebuilds Filters from the model's active providers, each tagged with its provider id
        /// (the label's first characters). With preserveFilters a provider ticked before stays
        /// ticked; without, "All active providers" is ticked whenever there is a provider.
        /// </summary>
        public virtual void SetupFilters(SignatureManagerModel signatureManagerModel, bool preserveFilters = false)
        {
            var currentFilters = this.Filters.Where(x => x.IsSelected).ToList();
            this.Filters.Clear();

            signatureManagerModel.ProviderFilters.ForEach(p =>
            {
                var item = new FilterItemViewModel(p, preserveFilters && currentFilters.Any(x => x.Label == p), p)
                               { TagLabel = StringHelpers.Take(p, ProviderIdLength) };
                item.PropertyChanged += this.Item_PropertyChanged;
                this.Filters.Add(item);
            });

            this.CanCheckAllProviders = this.Filters.Any();
            if (!preserveFilters)
            {
                this.IsAllProvidersChecked = this.CanCheckAllProviders;
            }

            this.ResetIsChanged();
        }
    }
}
