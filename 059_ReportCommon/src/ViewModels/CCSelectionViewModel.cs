using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.Repository;
using Rallato.Controls.WPF.MVVM;
using Rallato.Controls.WPF.MVVM.Generic;
using Report.Common.Models;
using Report.Common.Services.NonGeneric;
using Report.Common.ViewModels.NonGeneric;

namespace Report.Common.ViewModels
{
    /// <summary>
    /// Card type picker whose selection is restored from and saved to filter themes, and which
    /// keeps at least one type selected.
    /// </summary>
    public class CCSelectionViewModel : SettingsSelectionBaseViewModel
    {
        #region Fields
        private readonly IUnitOfWork _unitOfWork;
        private bool _isAllSelected;
        private bool _isAllVisibleSelected;
        private int _selectedIndex;
        private string _filterText;
        private bool _isSelectAllToggling;
        private int _selectedCount;
        #endregion

        #region Constructors
        public CCSelectionViewModel(IFilterThemeService filterThemeService, IUnitOfWork unitOfWork) : base(filterThemeService)
        {
            SelectedIndex = -1;
            LoadCCTypesCommand = new RelayCommand<bool[]>(LoadCCTypes);
            ToggleSelectAllCommand = new RelayCommand(ToggleSelectAll, CanToggleSelectAll);
            _unitOfWork = unitOfWork;
            CCTypes = new System.Collections.ObjectModel.ObservableCollection<CCTypeViewModel>();
            VisibleCCTypes = new System.Collections.ObjectModel.ObservableCollection<CCTypeViewModel>();
        }
        #endregion

        #region Commands property
        /// <summary>Gets the LoadCCTypes command.</summary>
        public ICommand LoadCCTypesCommand { get; }

        /// <summary>Gets the ToggleSelectAll command.</summary>
        public ICommand ToggleSelectAllCommand { get; }
        #endregion

        #region Properties
        /// <summary>Gets the collection of CC types.</summary>
        /// <value>CC types.</value>
        public System.Collections.ObjectModel.ObservableCollection<CCTypeViewModel> CCTypes { get; }

        /// <summary>Gets the collection of visible CC types.</summary>
        /// <value>Visible CC types.</value>
        public System.Collections.ObjectModel.ObservableCollection<CCTypeViewModel> VisibleCCTypes { get; }

        /// <summary>Gets the selected CC types.</summary>
        /// <value>The selected CC types.</value>
        public IEnumerable<CCTypeViewModel> SelectedCCTypes => CCTypes.Where(b => b.IsSelected);

        /// <summary>Gets the number of selected CC types.</summary>
        /// <value>The selected count.</value>
        public int SelectedCount
        {
            get { return _selectedCount; }
            set { SetValue(ref _selectedCount, value, true); }
        }

        /// <summary>Gets or sets a value indicating whether this instance is all selected.</summary>
        /// <value><c>true</c> if this instance is all selected; otherwise, <c>false</c>.</value>
        public bool IsAllSelected
        {
            get { return _isAllSelected; }
            set { SetValue(ref _isAllSelected, value); }
        }

        /// <summary>Gets or sets a value indicating whether this instance is all visible selected.</summary>
        /// <value><c>true</c> if this instance is all visible selected; otherwise, <c>false</c>.</value>
        public bool IsAllVisibleSelected
        {
            get { return _isAllVisibleSelected; }
            set { SetValue(ref _isAllVisibleSelected, value); }
        }

        /// <summary>Gets a value indicating whether this instance is all unselected.</summary>
        /// <value><c>true</c> if this instance is all unselected; otherwise, <c>false</c>.</value>
        public bool IsAllUnselected => CCTypes.All(p => !p.IsSelected);

        /// <summary>Gets a value indicating whether this instance is all visible unselected.</summary>
        /// <value><c>true</c> if this instance is all visible unselected; otherwise, <c>false</c>.</value>
        public bool IsAllVisibleUnselected => VisibleCCTypes.All(p => !p.IsSelected);

        /// <summary>Gets or sets the selected index.</summary>
        /// <value>The selected index.</value>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                // Setting -1 first makes a repeated assignment of the same index still raise a
                // change, so the view reselects the row.
                SetValue(ref _selectedIndex, -1);
                SetValue(ref _selectedIndex, value);
            }
        }

        /// <summary>Gets or sets the filter text.</summary>
        /// <value>The filter text.</value>
        public string FilterText
        {
            get { return _filterText; }
            set { SetValue(ref _filterText, value); }
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Also refreshes the selection counters, so the command state stays current whenever the
        /// view asks for it.
        /// </summary>
        private bool CanToggleSelectAll(object arg)
        {
            UpdateSelectionStatus();
            // Deselecting all visible items is allowed only when more than one item is selected
            // overall; a lone selected item can otherwise only be selected, not cleared.
            return SelectedCount > 1 || VisibleCCTypes.Any(b => !b.IsSelected);
        }

        private void ToggleSelectAll(object obj)
        {
            // Suppresses the keep-one-selected rule in the change handler while items are flipped
            // in bulk.
            _isSelectAllToggling = true;
            // Read once before the loop, because each flip updates IsAllVisibleSelected through
            // the change handler.
            var isAllSelected = IsAllVisibleSelected;
            VisibleCCTypes.ForEach(p => p.IsSelected = !isAllSelected);

            // If the bulk clear left nothing selected, index 0 is selected instead of reselecting
            // an item; skipped while a theme is being applied.
            if (IsAllUnselected && !IsThemeApplying)
            {
                SelectedIndex = 0;
            }

            _isSelectAllToggling = false;
        }

        private void LoadCCTypes(bool[] obj)
        {
            // Handlers are removed before clearing so old items stop calling back into this
            // instance.
            CCTypes.ForEach(b => WeakEventManager<INotifyPropertyChanged, PropertyChangedEventArgs>.RemoveHandler(b, nameof(INotifyPropertyChanged.PropertyChanged), OnCCTypeSelectionStateChanged));
            CCTypes.Clear();

            // Without a unit of work the list stays empty and no theme is applied.
            if (_unitOfWork == null)
            {
                return;
            }

            foreach (var type in _unitOfWork.GetRepository<CCType>().Load("DefualtTypesFilterKey").Select(type => new CCTypeViewModel(type)))
            {
                WeakEventManager<INotifyPropertyChanged, PropertyChangedEventArgs>.AddHandler(type, nameof(INotifyPropertyChanged.PropertyChanged), OnCCTypeSelectionStateChanged);
                CCTypes.Add(type);
            }

            // Reapplied after loading so the theme's saved selection is set on the new items.
            ApplyTheme();
        }

        protected override void ApplyThemeAction(IThemeEngineTheme theme)
        {
            FilterText = string.Empty;
            var isGeneralTheme = theme.ThemeType == EThemeType.DefaultTheme;

            // The theme is read by property name; if it has no CCTypes property, ccTypes stays
            // null and every type is selected.
            ReflectionPropertiesHelper.TryGetProperty(theme, "CCTypes", out IEnumerable<short> ccTypes);

            // General themes always select every type; otherwise only types whose Id is in the
            // theme's list, so an empty list selects none.
            var ccTypesToSelect = !isGeneralTheme && ccTypes != null ? CCTypes.Where(b => ccTypes.Any(id => id == b.Id)) : CCTypes;
            CCTypes.ForEach(b => b.IsSelected = ccTypesToSelect.Contains(b));
        }

        protected override void UpdateTheme(IThemeEngineTheme theme)
        {
            base.UpdateTheme(theme);
            // Saves only the Ids of selected types, in collection order.
            ReflectionPropertiesHelper.TrySetProperty(theme, "CCTypes", SelectedCCTypes.Select(t => t.Id).ToArray());
        }

        private void OnCCTypeSelectionStateChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(CCTypeViewModel.IsSelected), StringComparison.OrdinalIgnoreCase))
            {
                // Keep-one-selected rule: clearing the last selected item sets it back, except
                // during select-all toggling or theme application.
                if (sender is CCTypeViewModel ccType && !_isSelectAllToggling && !IsThemeApplying && IsAllUnselected)
                {
                    ccType.IsSelected = true;
                }

                UpdateSelectionStatus();
            }
        }

        private void UpdateSelectionStatus()
        {
            SelectedCount = CCTypes.Count(p => p.IsSelected);
            IsAllSelected = CCTypes.All(p => p.IsSelected);
            IsAllVisibleSelected = VisibleCCTypes.All(p => p.IsSelected);
            // An empty selection marks the view model as having errors.
            HasErrors = SelectedCount < 1;
        }
        #endregion
    }
}
