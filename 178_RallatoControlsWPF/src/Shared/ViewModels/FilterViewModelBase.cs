using System;
using Rallato.Controls.WPF.MVVM;
using Rallato.Controls.WPF.MVVM.Generic;
using Rallato.Common.Helpers;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;

namespace Rallato.Controls.WPF.Shared.ViewModels
{
    /// <summary>
    /// Base View Model of Filters pop up.
    /// </summary>
    public abstract class FilterViewModelBase : BaseViewModel
    {
        #region Commands

        public ICommand FilterCommand { get; }
        public ICommand ClearAllFiltersCommand { get; }

        #endregion Commands

        #region Collections

        public ObservableCollection<FilterSectionViewModelBase> FilterSections { get; }
        public ObservableCollection<ActiveFilterItemViewModel> ActiveFilters { get; }
        #endregion Collections

        #region Events
        public event EventHandler OnFiltersApplied;

        #endregion Events

        #region Private fields

        private bool _isFiltered;
        private bool _isFiltersListOpen;

        #endregion Private fields

        #region ctor

        public FilterViewModelBase(IEnumerable<FilterSectionViewModelBase> sections)
        {
            FilterSections = new ObservableCollection<FilterSectionViewModelBase>(sections);
            FilterCommand = new RelayCommand<CollectionViewSource>(OnFilter, OnCanFilter);
            ClearAllFiltersCommand = new RelayCommand<CollectionViewSource>(OnClearAllFilters);
            ActiveFilters = new ObservableCollection<ActiveFilterItemViewModel>();
        }

        #endregion ctor

        #region Properties

        public bool IsFiltered
        {
            get { return _isFiltered; }
            private set { SetValue(ref _isFiltered, value); }
        }

        public bool IsFiltersListOpen
        {
            get { return _isFiltersListOpen; }
            set { SetValue(ref _isFiltersListOpen, value); }
        }

        #endregion Properties

        #region Methods

        public virtual void SetupFilters(object model, bool preserveFilters = false)
        {
            // A fresh setup wipes the active tags and the selected and changed flags before
            // sections rebuild their filters; with preserveFilters the current choices are kept.
            if (!preserveFilters)
            {
                IsFiltered = false;
                ActiveFilters.Clear();
                ResetIsSelectedForAllFilters();
                ResetIsChangedForAllFilters();
            }

            FilterSections.ForEach(s => s.SetupFilters(model, preserveFilters));

            // Due to some sections forming their filters dependently of others (f.i.
            // Standard and Custom filters of Document Type section are retrieved based
            // on filters selected in Document Category section), build active filters list
            // after each filter section is setup again when settings are being loaded.
            if (preserveFilters)
            {
                BuildActiveFiltersList();
            }
        }

        #endregion Methods

        #region Protected Filter related methods

        /// <summary>
        /// Determines whether filtering command is allowed for execution.
        /// </summary>
        protected virtual bool OnCanFilter(CollectionViewSource viewSource)
        {
            return AreAnyFiltersChanged();
        }

        /// <summary>
        /// OnFilter event handler. Collects all selected items in every filter section and starts active filters render.
        /// </summary>
        protected virtual void OnFilter(CollectionViewSource viewSource)
        {
            // When only static filters remain selected, applying counts as clearing all, so no
            // tags are built and IsFiltered stays false.
            if (AreAllFiltersUnselected() || IsFilterInDefaultState())
            {
                OnClearAllFilters(viewSource);
            }
            else
            {
                IsFiltered = true;

                // Tags are rebuilt before the view refreshes, and changed flags are reset only
                // afterwards, which disables the filter command until the next change.
                BuildActiveFiltersList();

                viewSource?.View?.Refresh();
                ResetIsChangedForAllFilters();

                // Raised after the refresh, so handlers see the already filtered view.
                OnFiltersApplied?.Invoke(this, new EventArgs());
            }
        }

        protected virtual bool AreAnyFiltersChanged()
        {
            return FilterSections.Any(s => s.IsChanged);
        }

        /// <summary>
        /// Determines whether no filter is selected in any filter section.
        /// </summary>
        protected virtual bool AreAllFiltersUnselected()
        {
            return FilterSections.All(s => !s.SelectedFilters.Any());
        }

        /// <summary>
        /// Determines whether no regular filter is selected in any filter section.
        /// </summary>
        protected virtual bool IsFilterInDefaultState()
        {
            return FilterSections.All(s => !s.Filters.Any(f => f.IsSelected));
        }

        /// <summary>
        /// OnRemoveFilter event handler.
        /// </summary>
        /// <param name="activeFilter">Filter that needs to be removed</param>
        protected virtual void OnRemoveFilter(ActiveFilterItemViewModel activeFilter, CollectionViewSource viewSource)
        {
            // The tag is dropped even when its item is not a FilterItemViewModel, in which case no
            // selection changes.
            if (activeFilter.FilterItem is FilterItemViewModel filter)
            {
                filter.IsSelected = false;
            }

            // Only the removed filter is deselected; IsFiltered stays true even if this was the
            // last tag.
            viewSource?.View?.Refresh();
            ActiveFilters.Remove(activeFilter);

            OnFiltersApplied?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// OnClear event handler
        /// </summary>
        protected virtual void OnClearAllFilters(CollectionViewSource viewSource)
        {
            ActiveFilters.Clear();

            ResetIsSelectedForAllFilters();
            ResetIsChangedForAllFilters();

            viewSource?.View?.Refresh();
            IsFiltered = false;
            // Closing the filters list is part of clearing, unlike applying or removing a single
            // tag.
            IsFiltersListOpen = false;
            OnFiltersApplied?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Resets IsSelected for all filters in filter section.
        /// </summary>
        protected virtual void ResetIsSelectedForAllFilters()
        {
            FilterSections.ForEach(s => s.ResetIsSelected());
        }

        /// <summary>
        /// Resets IsChanged for all filters in every filter section.
        /// </summary>
        protected virtual void ResetIsChangedForAllFilters()
        {
            FilterSections.ForEach(s => s.ResetIsChanged());
        }

        /// <summary>
        /// Active filters are being "drawn" on main interface up till filter apply.
        /// </summary>
        protected virtual void BuildActiveFiltersList()
        {
            // Cleared first so repeated calls never duplicate tags.
            ActiveFilters.Clear();

            FilterSections
                .ForEach(s => s.SelectedFilters.ForEach(AddActiveFilter));
        }

        /// <summary>
        /// Adds an active filter tag for the given filter item.
        /// </summary>
        protected virtual void AddActiveFilter(FilterItemViewModel filter)
        {
            var activeFilter = new ActiveFilterItemViewModel(filter.TagLabel, filter);
            // The command captures its own tag, so executing it removes exactly that tag; the view
            // source comes in as the command parameter.
            activeFilter.Action = new RelayCommand<CollectionViewSource>(vs => OnRemoveFilter(activeFilter, vs));
            ActiveFilters.Add(activeFilter);
        }

        #endregion Protected Filter related methods
    }
}
