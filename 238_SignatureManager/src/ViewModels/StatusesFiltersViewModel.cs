/*
 * Status filter section with one item per clinical note status plus a static "All statuses"
 * toggle. Turning the toggle on clears the individual selections. Selecting an individual status
 * turns the toggle off, and a guard flag stops these two paths from triggering each other. The
 * filter collection is synchronized for cross-thread updates.
 */
namespace SignatureManager.ViewModels
{
    using System;
    using System.Linq;
    using System.Windows.Data;

    using Rallato.Common.Helpers;
    using Rallato.Controls.WPF.Shared.ViewModels;

    using SignatureManager.Entities;

    public class StatusesFiltersViewModel : FilterSectionViewModelBase
    {
        private const string IsAllStatusesCheckedName = nameof(IsAllStatusesChecked);

        private readonly object _syncObject;

        /// <summary>
        /// True only while the IsAllStatusesChecked setter runs. Selection changes made by that
        /// setter are then not treated as user picks that should uncheck "All statuses".
        /// </summary>
        private bool _isAllStatusesCheckedStateUpdating;

        public StatusesFiltersViewModel()
        {
            this.StaticFiltersDictionary.Add(IsAllStatusesCheckedName, new FilterItemViewModel("All statuses", false, IsAllStatusesCheckedName));

            this._syncObject = new object();
            BindingOperations.EnableCollectionSynchronization(this.Filters, this._syncObject);
            this.StaticFiltersDictionary[IsAllStatusesCheckedName].PropertyChanged += this.OnStaticFilterPropertyChanged;
        }

        /// <summary>
        /// The setter updates the static item, raises the notification and, when checking, clears
        /// the individual items. The finally block clears the guard flag even if a step throws.
        /// </summary>
        public bool IsAllStatusesChecked
        {
            get
            {
                return this.StaticFiltersDictionary[IsAllStatusesCheckedName].IsSelected;
            }

            set
            {
                try
                {
                    this._isAllStatusesCheckedStateUpdating = true;

                    this.StaticFiltersDictionary[IsAllStatusesCheckedName].IsSelected = value;
                    this.OnPropertyChanged(IsAllStatusesCheckedName);

                    if (value)
                    {
                        // Checking "All statuses" deselects every individual status, so only one
                        // of the two modes is in effect.
                        this.ResetIsSelected();
                    }
                }
                finally
                {
                    this._isAllStatusesCheckedStateUpdating = false;
                }
            }
        }

        /// <summary>
        /// One item is created per ClinicalNoteStatus value, and with preserveFilters its selection is
        /// restored by matching the enum name. Without preserveFilters, "All statuses" is checked while Filters
        /// is still empty.
        /// </summary>
        public override void SetupFilters(object data, bool preserveFilters = false)
        {
            var currentFilters = this.Filters.Where(x => x.IsSelected).ToList();
            this.Filters.Clear();

            if (!preserveFilters)
            {
                this.IsAllStatusesChecked = true;
            }

            // Enumerates the enum values, so adding a status to ClinicalNoteStatus adds a filter
            // item without any change here.
            EnumerableHelper.ForEach(Enum.GetValues(typeof(ClinicalNoteStatus)).OfType<ClinicalNoteStatus>(), s =>
                {
                    var item = new FilterItemViewModel(s.ToString(), preserveFilters && currentFilters.Any(x => x.Label == s.ToString()), s);

                    this.Filters.Add(item);
                    // Registering each item as a nested view model is how its IsSelected changes
                    // reach OnNestedViewModelPropertyChanged.
                    this.NestedViewModels.Add(item);
                });

            this.ResetIsChanged();
        }

        protected override void OnNestedViewModelPropertyChanged(System.ComponentModel.INotifyPropertyChanged viewModel, string propertyName)
        {
            base.OnNestedViewModelPropertyChanged(viewModel, propertyName);

            // Unchecks "All statuses" only for an IsSelected change made outside the setter while
            // SelectedFilters holds any entry. For example, picking Missing while "All" is on
            // turns "All" off, and deselecting the last status leaves "All" unchanged.
            if (!this._isAllStatusesCheckedStateUpdating && propertyName != null && StringHelpers.EqualsOrdinal(propertyName, "IsSelected") && this.SelectedFilters.Any())
            {
                this.IsAllStatusesChecked = false;
            }
        }

        /// <summary>
        /// Relays the static item's selection change as a change of IsAllStatusesChecked for
        /// bindings.
        /// </summary>
        private void OnStaticFilterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (StringHelpers.EqualsOrdinal(e.PropertyName, "IsSelected"))
            {
                this.OnPropertyChanged(IsAllStatusesCheckedName);
            }
        }
    }
}
