/*
 * Manages provider filter items together with an extra "All active providers" option, a free-text
 * filter and a shortened visible list. The all-providers item lives in StaticFiltersDictionary and
 * is exposed as IsAllProvidersChecked. Checking it clears every individual selection, and
 * selecting an individual item unchecks it. _isAllProvidersCheckedStateUpdating is set while that
 * setter runs, so the IsSelected changes it causes do not feed back into it. VisibleFilters fills
 * from added items while fewer than MaxVisibleItems are shown; LoadMoreCommand shows the rest, and
 * ShowLessCommand trims the list back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Rallato.Common.Helpers;
using Rallato.Controls.WPF.MVVM;
using Rallato.Controls.WPF.Shared.ViewModels;

namespace SignatureManager.ViewModels
{
    public abstract class ProvidersFilterViewModelBase : FilterSectionViewModelBase
    {
        public ProvidersFilterViewModelBase()
        {
            // Added before the PropertyChanged subscription below, which looks the item up by this
            // key.
            StaticFiltersDictionary.Add(IsAllProvidersCheckedName,
                new FilterItemViewModel("All active providers", false, IsAllProvidersCheckedName));

            LoadMoreCommand = new RelayCommand(LoadMore, CanLoadMore);
            ShowLessCommand = new RelayCommand(ShowLess, CanShowLess);
            Filters.CollectionChanged += OnFiltersCollectionChanged;

            _visibleFilters = new ObservableCollection<FilterItemViewModel>();
            StaticFiltersDictionary[IsAllProvidersCheckedName].PropertyChanged += OnStaticFilterPropertyChanged;
        }

        public const int ProviderIdLength = 4;
        public const int MaxVisibleItems = 6;
        public const string IsAllProvidersCheckedName = "IsAllProvidersChecked";

        private bool _isFiltered;
        private bool _canCheckAllProviders;
        /// <summary>
        /// True only while the IsAllProvidersChecked setter runs; it stops the IsSelected handlers
        /// from unchecking all providers in the middle of that update.
        /// </summary>
        private bool _isAllProvidersCheckedStateUpdating;
        private string _filterText;
        private readonly ObservableCollection<FilterItemViewModel> _visibleFilters;

        public System.Windows.Input.ICommand LoadMoreCommand { get; }

        public System.Windows.Input.ICommand ShowLessCommand { get; }
        
        public IReadOnlyCollection<FilterItemViewModel> VisibleFilters
        {
            get { return _visibleFilters; }
        }

        public string FilterText
        {
            get { return _filterText; }
            set
            {
                SetValue(ref _filterText, value, nameof(FilterText));
                // Whitespace-only text counts as no filter.
                IsFiltered = !String.IsNullOrWhiteSpace(FilterText);
            }
        }

        public bool IsFiltered
        {
            get { return _isFiltered; }
            set
            {
                SetValue(ref _isFiltered, value, nameof(IsFiltered));
                OnPropertyChanged(nameof(AreAnySelected));
            }
        }

        /// <summary>
        /// True when any individual item is selected or a search text is present.
        /// </summary>
        public bool AreAnySelected
        {
            get { return Filters.Any(x => x.IsSelected) || IsFiltered; }
        }

        public bool IsAllProvidersChecked
        {
            get { return StaticFiltersDictionary[IsAllProvidersCheckedName].IsSelected; }
            // Example: with items A and B selected, setting true clears A and then B. After A is
            // cleared, B is still selected, so without the flag the handlers below would set this
            // property back to false mid-update. The finally block resets the flag even if a
            // handler throws.
            set
            {
                try
                {
                    _isAllProvidersCheckedStateUpdating = true;

                    if (value)
                    {
                        Filters.ForEach(f => f.IsSelected = false);
                    }
                    StaticFiltersDictionary[IsAllProvidersCheckedName].IsSelected = value;
                    OnPropertyChanged(IsAllProvidersCheckedName);
                }
                finally
                {
                    _isAllProvidersCheckedStateUpdating = false;
                }
            }
        }

        public bool CanCheckAllProviders
        {
            get { return _canCheckAllProviders; }
            set { SetValue(ref _canCheckAllProviders, value, nameof(CanCheckAllProviders)); }
        }

        /// <summary>
        /// Clears selections through the base, then the all-providers option and the search text,
        /// which also resets IsFiltered.
        /// </summary>
        public override void ResetIsSelected()
        {
            base.ResetIsSelected();
            IsAllProvidersChecked = false;
            FilterText = string.Empty;
        }

        /// <summary>
        /// Re-raises the static item's IsSelected change as a change of IsAllProvidersChecked,
        /// whose getter reads that item.
        /// </summary>
        protected virtual void OnStaticFilterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (StringHelpers.EqualsOrdinal(e.PropertyName, nameof(FilterItemViewModel.IsSelected)))
            {
                OnPropertyChanged(IsAllProvidersCheckedName);
            }
        }

        /// <summary>
        /// Selecting any individual item unchecks all providers, unless the change comes from the
        /// IsAllProvidersChecked setter itself.
        /// </summary>
        protected override void OnNestedViewModelPropertyChanged(INotifyPropertyChanged viewModel, string propertyName)
        {
            base.OnNestedViewModelPropertyChanged(viewModel, propertyName);
            if (propertyName != null && StringHelpers.EqualsOrdinal(propertyName, nameof(FilterItemViewModel.IsSelected)))
            {
                if (Filters.Any(f => f.IsSelected) && !_isAllProvidersCheckedStateUpdating)
                {
                    IsAllProvidersChecked = false;
                }
            }
        }

        /// <summary>
        /// Applies the same rule for handlers attached to an item's IsSelectedChanged event.
        /// </summary>
        protected virtual void OnItemIsSelectedChanged(object sender, EventArgs e)
        {
            if (Filters.Any(f => f.IsSelected) && !_isAllProvidersCheckedStateUpdating)
            {
                IsAllProvidersChecked = false;
            }
        }

        #region private implementation

        private void OnFiltersCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                _visibleFilters.Clear();
                // Reset notifications may carry no old items, hence the null check.
                e.OldItems?.OfType<FilterItemViewModel>().ForEach(f => NestedViewModels.Remove(f));
            }

            // The count is checked once per notification. When fewer than MaxVisibleItems are
            // visible, every item in that notification is shown and tracked. For example, when
            // items are added one at a time, the first six become visible, and the seventh stays
            // hidden and untracked until LoadMore.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add && _visibleFilters.Count < MaxVisibleItems)
            {
                foreach (var filterItem in e.NewItems.OfType<FilterItemViewModel>())
                {
                    _visibleFilters.Add(filterItem);
                    NestedViewModels.Add(filterItem);
                }
            }

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                foreach (var filterItem in e.OldItems.OfType<FilterItemViewModel>())
                {
                    _visibleFilters.Remove(filterItem);
                    NestedViewModels.Remove(filterItem);
                }
            }
        }

        /// <summary>
        /// Enabled while Filters holds items not yet visible, for example 10 filters with 6
        /// visible.
        /// </summary>
        private bool CanLoadMore()
        {
            return Filters.Where(f => !f.IsSelected).Count() >= _visibleFilters.Where(f => !f.IsSelected).Count() && Filters.Count != _visibleFilters.Count;
        }

        /// <summary>
        /// Appends each hidden item in Filters order and starts tracking it.
        /// </summary>
        private void LoadMore()
        {
            Filters.Where(f => !_visibleFilters.Contains(f)).ForEach(f =>
            {
                _visibleFilters.Add(f);
                NestedViewModels.Add(f);
            });
        }

        /// <summary>
        /// Enabled only when everything is visible and more than MaxVisibleItems of the visible
        /// items are unselected; for example, 9 visible with 2 selected leaves 7, which is more
        /// than 6.
        /// </summary>
        private bool CanShowLess()
        {
            return _visibleFilters.Where(f => !f.IsSelected).Count() > MaxVisibleItems && Filters.Count == _visibleFilters.Count;
        }

        private void ShowLess()
        {
            _visibleFilters.Clear();
            // Keeps the first MaxVisibleItems unselected items by label. Selected items drop out
            // of VisibleFilters but stay in Filters and NestedViewModels.
            Filters.Where(f => !f.IsSelected).OrderBy(f => f.Label).Take(MaxVisibleItems).ForEach(f => _visibleFilters.Add(f));
        }

        #endregion private implementation
    }
}
