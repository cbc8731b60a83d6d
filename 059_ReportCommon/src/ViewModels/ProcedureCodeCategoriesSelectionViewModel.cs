/*
 * Shows procedure code categories from the repository as a checklist, with a "[None]" entry at the
 * top, and stores the selected ids in the theme. At least one category must stay selected: when
 * the user unchecks the last one it is checked again, and a count of zero sets HasErrors.
 * Categories are filled only when LoadCategoriesCommand runs, which then re-applies the theme so
 * the stored selection reaches the new items. A flag set during select-all keeps the last-item
 * guard from undoing bulk changes.
 */
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.Repository;
using Report.Common.Models;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Rallato.Common.Helpers;
using Rallato.Controls.WPF.MVVM;
using Rallato.Controls.WPF.MVVM.Generic;
using Report.Common.ViewModels.NonGeneric;

namespace Report.Common.ViewModels
{
    public class ProcedureCodeCategoriesSelectionViewModel : SettingsSelectionBaseViewModel
    {
        private readonly IUnitOfWork _unitOfWork;
        private bool _isAllSelected;
        private bool _isAllVisibleSelected;
        private int _selectedIndex;
        private string _filterText;
        private bool _isSelectAllToggling;
        private int _selectedCount;

        public ProcedureCodeCategoriesSelectionViewModel(IFilterThemeService filterThemeService, IUnitOfWork unitOfWork) : base(filterThemeService)
        {
            // Starts with no row selected.
            SelectedIndex = -1;
            LoadCategoriesCommand = new RelayCommand<bool[]>(LoadCategories);
            ToggleSelectAllCommand = new RelayCommand(ToggleSelectAll, CanToggleSelectAll);
            _unitOfWork = unitOfWork;
            Categories = new ObservableCollection<ProcedureCodeCategoryViewModel>();
            VisibleCategories = new ObservableCollection<ProcedureCodeCategoryViewModel>();
        }

        public ICommand LoadCategoriesCommand { get; }
        public ICommand ToggleSelectAllCommand { get; }

        public ObservableCollection<ProcedureCodeCategoryViewModel> Categories { get; }
        public ObservableCollection<ProcedureCodeCategoryViewModel> VisibleCategories { get; }

        public IEnumerable<ProcedureCodeCategoryViewModel> SelectedCategories =>
            Categories.Where(b => b.IsSelected);

        public int SelectedCount
        {
            get { return _selectedCount; }
            set
            {
                SetValue(ref _selectedCount, value, true);
            }
        }

        public bool IsAllSelected
        {
            get { return _isAllSelected; }
            set
            {
                SetValue(ref _isAllSelected, value);
            }
        }

        public bool IsAllVisibleSelected
        {
            get { return _isAllVisibleSelected; }
            set
            {
                SetValue(ref _isAllVisibleSelected, value);
            }
        }

        /// <summary>
        /// Both are computed on every read and raise no change notification of their own.
        /// </summary>
        public bool IsAllUnselected => Categories.All(p => !p.IsSelected);
        public bool IsAllVisibleUnselected => VisibleCategories.All(p => !p.IsSelected);

        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                // Always set selected index to -1 then to the new value.
                SetValue(ref _selectedIndex, -1);
                SetValue(ref _selectedIndex, value);
            }
        }

        public string FilterText
        {
            get { return _filterText; }
            set { SetValue(ref _filterText, value); }
        }

        private bool CanToggleSelectAll()
        {
            // Refreshes the counts and flags each time the command's availability is queried, so
            // the checks below use current values.
            UpdateSelectionStatus();

            // Enabled when more than one category is selected or any visible one is unchecked;
            // with exactly one selected and every visible one checked it is disabled, because
            // toggling would clear the last selection.
            return SelectedCount > 1 || VisibleCategories.Any(b => !b.IsSelected);
        }

        private void ToggleSelectAll()
        {
            _isSelectAllToggling = true;

            // Captured once before the loop because each item change runs the handler, which
            // updates IsAllVisibleSelected partway through.
            bool isAllSelected = IsAllVisibleSelected;

            VisibleCategories.ForEach(p =>
            {
                p.IsSelected = !isAllSelected;
            });

            // If the bulk change left nothing selected at all, a row index is set to 0, except
            // while a theme is being applied.
            if (IsAllUnselected && !IsThemeApplying)
            {
                SelectedIndex = 0;
            }

            _isSelectAllToggling = false;
        }

        private void LoadCategories(bool[] obj)
        {
            // Handlers are detached from the old items before they are dropped, so later changes
            // on those items no longer reach this view model.
            Categories.ForEach(b => WeakEventManager<INotifyPropertyChanged, PropertyChangedEventArgs>.RemoveHandler(b, nameof(INotifyPropertyChanged.PropertyChanged), OnCategorySelectionStateChanged));

            Categories.Clear();

            // Without a unit of work the list stays empty and no theme is applied.
            if (_unitOfWork == null)
            {
                return;
            }

            foreach (var category in _unitOfWork.GetRepository<ProcedureCodeCategory>()
                .LoadAll().
                OrderBy(c => c.Id)
                .Select((category) =>
                {
                    return new ProcedureCodeCategoryViewModel(category);
                }))
            {
                WeakEventManager<INotifyPropertyChanged, PropertyChangedEventArgs>.AddHandler(category, nameof(INotifyPropertyChanged.PropertyChanged), OnCategorySelectionStateChanged);
                Categories.Add(category);
            }

            // Built in code with Id 0 and inserted at index 0 after the loaded records, so it
            // always heads the list.
            var none = new ProcedureCodeCategoryViewModel()
            { Id = 0, Description = "[None]" };

            WeakEventManager<INotifyPropertyChanged, PropertyChangedEventArgs>.AddHandler(none, nameof(INotifyPropertyChanged.PropertyChanged), OnCategorySelectionStateChanged);
            Categories.Insert(0, none);

            // Re-applies the theme so the stored selection is set on the newly created items.
            ApplyTheme();
        }

        protected override void ApplyThemeAction(IThemeEngineTheme theme)
        {
            FilterText = string.Empty;

            // A default theme or a theme with no stored list selects every category; stored ids
            // {2, 5} select only those two, and ids that match no loaded category are ignored.
            bool isVisualTheme = theme.ThemeType == EThemeType.DefaultTheme;

            theme.TryGetProperty<IEnumerable<byte>>("Categories", out var categories);

            var categoriesToSelect = isVisualTheme || categories == null ?
                Categories :
                Categories.Where((c) => categories.Any((id) => id == c.Id));

            // Every category is set, so any category not in the chosen set is cleared, not just
            // left as it was.
            Categories.ForEach((c) => c.IsSelected = categoriesToSelect.Contains(c));
        }

        protected override void UpdateTheme(IThemeEngineTheme theme)
        {
            base.UpdateTheme(theme);

            // Ids are stored as a byte array, matching the byte Id type that ApplyThemeAction
            // reads back.
            theme.TrySetProperty("Categories", SelectedCategories.Select(c => c.Id).ToArray());
        }

        private void OnCategorySelectionStateChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(ProcedureCodeCategoryViewModel.IsSelected), StringComparison.OrdinalIgnoreCase))
            {
                var category = sender as ProcedureCodeCategoryViewModel;

                if (category != null && !_isSelectAllToggling && !IsThemeApplying)
                {
                    // If this change left no category selected, the sender is checked again, so
                    // the user cannot uncheck the last one; bulk toggles and theme application
                    // skip this guard.
                    if (IsAllUnselected)
                    {
                        category.IsSelected = true;
                    }
                }

                UpdateSelectionStatus();
            }
        }

        private void UpdateSelectionStatus()
        {
            SelectedCount = Categories.Count(p => p.IsSelected);

            IsAllSelected = Categories.All(p => p.IsSelected);
            IsAllVisibleSelected = VisibleCategories.All(p => p.IsSelected);

            // Zero selected categories is the only error state this view model reports.
            HasErrors = SelectedCount < 1;
        }
    }
}
