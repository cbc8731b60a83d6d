/*
 * Provider filter section that guards its filter collections for cross-thread updates and routes
 * generic setup data to the typed overload. It also relays selection changes from the static "all
 * providers" item and the provider items as property notifications.
 */
namespace SignatureManager.ViewModels
{
    using System.ComponentModel;
    using System.Windows.Data;

    using Rallato.Controls.WPF.Shared.ViewModels;

    public partial class ProvidersFilterViewModel : ProvidersFilterViewModelBase
    {
        private readonly object _syncObject;

        public ProvidersFilterViewModel()
        {
            this._syncObject = new object();
            // Both collections share one lock object, so WPF can bind to them while they are
            // changed off the UI thread.
            BindingOperations.EnableCollectionSynchronization(this.Filters, this._syncObject);
            BindingOperations.EnableCollectionSynchronization(this.VisibleFilters, this._syncObject);

            this.StaticFiltersDictionary["IsAllProvidersChecked"].PropertyChanged += this.OnStaticFilterPropertyChanged;
        }

        /// <summary>
        /// Only a SignatureManagerModel is accepted, and any other data is ignored. The typed call
        /// is virtual, so a subclass such as InactiveFiltersViewModel receives it.
        /// </summary>
        public override void SetupFilters(object data, bool preserveFilters = false)
        {
            if (data is SignatureManagerModel model)
            {
                this.SetupFilters(model, preserveFilters);
            }
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                this.OnPropertyChanged(nameof(this.AreAnySelected));
            }
        }
    }
}
