/*
 * Provider filter section for inactive providers, with two static toggles for inactive patients
 * and all inactive providers plus a flag for showing the provider pick list. The static toggles
 * are filter items stored in StaticFiltersDictionary, and the boolean properties read and write
 * their IsSelected. SetupFilters rebuilds the item list from the model's inactive provider names
 * and can carry over prior selections. Changes to the static or provider items are relayed as
 * property notifications so bound views refresh.
 */
namespace SignatureManager.ViewModels
{
    using System.Linq;

    using Rallato.Common.Helpers;
    using Rallato.Controls.WPF.Shared.ViewModels;

    public class InactiveFiltersViewModel : ProvidersFilterViewModel
    {
        /// <summary>
        /// These names serve both as dictionary keys and as property-change names, and they match
        /// the property names below, so notifications raised with them reach bindings on
        /// ShowAllPatients and ShowAllProviders.
        /// </summary>
        public const string ShowAllPatientsFilterName = "ShowAllPatients";
        public const string ShowAllProvidersFilterName = "ShowAllProviders";

        private bool _showSelectProviders;

        public InactiveFiltersViewModel()
        {
            this.StaticFiltersDictionary.Add(ShowAllPatientsFilterName, new FilterItemViewModel("Inactive patients", false, ShowAllPatientsFilterName));
            this.StaticFiltersDictionary.Add(ShowAllProvidersFilterName, new FilterItemViewModel("All inactive providers", false, ShowAllProvidersFilterName));

            // Each static item's own IsSelected change is forwarded through
            // OnStaticFilterPropertyChanged, so toggling the item directly also refreshes the
            // wrapper properties.
            this.StaticFiltersDictionary[ShowAllPatientsFilterName].PropertyChanged += this.OnStaticFilterPropertyChanged;
            this.StaticFiltersDictionary[ShowAllProvidersFilterName].PropertyChanged += this.OnStaticFilterPropertyChanged;
        }

        public bool ShowAllPatients
        {
            get
            {
                return this.StaticFiltersDictionary[ShowAllPatientsFilterName].IsSelected;
            }

            set
            {
                this.StaticFiltersDictionary[ShowAllPatientsFilterName].IsSelected = value;
                this.OnPropertyChanged(ShowAllPatientsFilterName);
            }
        }

        public bool ShowAllProviders
        {
            get
            {
                return this.StaticFiltersDictionary[ShowAllProvidersFilterName].IsSelected;
            }

            set
            {
                this.StaticFiltersDictionary[ShowAllProvidersFilterName].IsSelected = value;
                this.OnPropertyChanged(ShowAllProvidersFilterName);
            }
        }

        public bool ShowSelectProviders
        {
            get
            {
                return this._showSelectProviders;
            }

            set
            {
                this.SetValue(ref this._showSelectProviders, value);
            }
        }

        /// <summary>
        /// Snapshots the selected items before clearing. When preserving, it first re-adds
        /// previously selected items that are not among the model's inactive names, then adds every
        /// inactive name, selected only if it was selected before. For example, with "DDS1 - A" and
        /// "DDS9 - B" selected and an inactive list of "DDS1 - A" and "DDS2 - C", the result is
        /// "DDS9 - B" selected, "DDS1 - A" selected and "DDS2 - C" unselected. Without preserving,
        /// all selection, including the static toggles, is reset.
        /// </summary>
        public override void SetupFilters(SignatureManagerModel signatureManagerModel, bool preserveFilters = false)
        {
            var currentFilters = this.Filters.Where(x => x.IsSelected).ToList();
            this.Filters.Clear();

            if (!preserveFilters)
            {
                this.ResetIsSelected();
            }
            else
            {
                // Filtering out the inactive names here keeps a name from appearing twice, since
                // the loop below adds every inactive name anyway.
                foreach (var currentFilter in currentFilters.Where(x => signatureManagerModel.InactiveProviderFilters.Any(y => y == x.Label) == false))
                {
                    var item = new FilterItemViewModel(currentFilter.Label, true, currentFilter.Label) { TagLabel = StringHelpers.Take(currentFilter.Label, 4) };

                    item.PropertyChanged += Item_PropertyChanged;
                    this.Filters.Add(item);
                }
            }

            signatureManagerModel.InactiveProviderFilters.ForEach(p =>
            {
                // The "<I>" prefix on the tag marks items that come from the inactive provider
                // list, unlike the carried-over items above.
                var filter = new FilterItemViewModel(p, preserveFilters && currentFilters.Any(x => x.Label == p), p)
                                 { TagLabel = "<I>" + StringHelpers.Take(p, 4) };
                filter.PropertyChanged += Item_PropertyChanged;
                this.Filters.Add(filter);
            });

            // Called after the rebuild, so the repopulation itself is not left as a pending
            // change.
            this.ResetIsChanged();
        }

        /// <summary>
        /// Any IsSelected change on a static item refreshes both toggle properties and
        /// ShowSelectProviders, because a binding cannot tell which static item changed.
        /// </summary>
        protected override void OnStaticFilterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnStaticFilterPropertyChanged(sender, e);

            if (StringHelpers.EqualsOrdinal(e.PropertyName, "IsSelected"))
            {
                this.OnPropertyChanged(ShowAllPatientsFilterName);
                this.OnPropertyChanged(ShowAllProvidersFilterName);
                this.OnPropertyChanged(nameof(this.ShowSelectProviders));
            }
        }

        /// <summary>
        /// The base reset runs first, then the three flags are cleared through their setters, which
        /// also raise change notifications.
        /// </summary>
        public override void ResetIsSelected()
        {
            base.ResetIsSelected();
            this.ShowAllPatients = false;
            this.ShowAllProviders = false;
            this.ShowSelectProviders = false;
        }

        /// <summary>
        /// An item's selection change refreshes AreAnySelected, which depends on the items'
        /// selection state.
        /// </summary>
        private void Item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                this.OnPropertyChanged(nameof(this.AreAnySelected));
            }
        }
    }
}
