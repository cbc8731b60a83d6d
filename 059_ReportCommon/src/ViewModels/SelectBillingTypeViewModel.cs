/*
 * Manages a multi-select list of billing types whose selection is restored from and saved to
 * report filter themes. LoadBillingTypesCommand rebuilds BillingTypes from either the billing type
 * repository source or the unit of work, weakly subscribes to each item's PropertyChanged and then
 * applies the theme. ApplyThemeAction selects items by the ids in the theme, and UpdateTheme
 * writes the selected ids back. Every IsSelected change runs OnBillingTypeSelectionStateChanged,
 * which keeps one item selected outside select-all toggling and theme application and refreshes
 * the count and flags; HasErrors is raised when nothing is selected.
 */
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.Repository;
using Rallato.Controls.WPF.MVVM;
using Ninject;
using Report.Common.Data;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ViewModels.NonGeneric;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Report.Common.ViewModels
{
    public class SelectBillingTypeViewModel : SettingsSelectionBaseViewModel
    {
        /// <summary>
        /// Only one of the two data sources is set, depending on the constructor used; both stay
        /// null with the theme-only constructor, which makes LoadBillingTypes throw.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly IBillingTypeRepositoryAware _billingTypeRepositoryAware;
        private int _selectedCount;
        private string _filterText;
        private int _selectedIndex;
        private bool _isAllSelected;
        /// <summary>
        /// True only while ToggleSelectAll runs, so its bulk changes bypass the keep-one-selected
        /// rule.
        /// </summary>
        private bool _isSelectAllToggling;
        private bool _isAllVisibleSelected;

        [Inject]
        public SelectBillingTypeViewModel(IUnitOfWork unitOfWork, IFilterThemeService themeService) : this(themeService)
        {
            _unitOfWork = unitOfWork;
        }

        public SelectBillingTypeViewModel(IBillingTypeRepositoryAware unitOfWork, IFilterThemeService<IBillingTypesAwareTheme> themeService) : this(themeService)
        {
            _billingTypeRepositoryAware = unitOfWork;
        }

        public SelectBillingTypeViewModel(IFilterThemeService themeService) : base(themeService)
        {
            SelectedIndex = -1;
            BillingTypes = new ObservableCollection<BillingTypeViewModel>();
            VisibleBillingTypes = new ObservableCollection<BillingTypeViewModel>();
            LoadBillingTypesCommand = new RelayCommand(LoadBillingTypes);
            ToggleSelectAllCommand = new RelayCommand(ToggleSelectAll, CanToggleSelectAll);
        }

        public ObservableCollection<BillingTypeViewModel> BillingTypes { get; }

        public ObservableCollection<BillingTypeViewModel> VisibleBillingTypes { get; }

        public IEnumerable<BillingTypeViewModel> SelectedBillingTypes => BillingTypes.Where(b => b.IsSelected);

        /// <summary>
        /// The number of overall payers selected.  This value includes ALL selected node values,
        /// regardless of their filter visibility.
        /// </summary>
        public int SelectedCount
        {
            get => _selectedCount;
            set => SetValue(ref _selectedCount, value, true);
        }

        public bool IsAllUnselected => BillingTypes.All(p => !p.IsSelected);

        public bool IsAllVisibleUnselected => VisibleBillingTypes.All(p => !p.IsSelected);

        public bool IsAllSelected
        {
            get => _isAllSelected;
            private set => SetValue(ref _isAllSelected, value);
        }

        public bool IsAllVisibleSelected
        {
            get => _isAllVisibleSelected;
            private set => SetValue(ref _isAllVisibleSelected, value);
        }

        public int SelectedIndex
        {
            // work around for group sorting not changing selection in some cases
            get => _selectedIndex;
            set
            {
                // Assigning -1 first means that re-assigning the current index still goes through
                // a change of value.
                SetValue(ref _selectedIndex, -1);
                SetValue(ref _selectedIndex, value);
            }
        }

        public string FilterText
        {
            get => _filterText;
            set => SetValue(ref _filterText, value);
        }

        public ICommand LoadBillingTypesCommand { get; }

        public ICommand ToggleSelectAllCommand { get; }

        private void LoadBillingTypes()
        {
            // Handlers are removed from the old items before clearing, so discarded view models no
            // longer call back into this one.
            BillingTypes.ForEach(b => WeakEventManager<INotifyPropertyChanged, PropertyChangedEventArgs>.RemoveHandler(b, nameof(INotifyPropertyChanged.PropertyChanged), OnBillingTypeSelectionStateChanged));
            BillingTypes.Clear();

            // The billing type repository source is used whenever it is non-null; otherwise the
            // unit of work repository is used.
            var repo = _billingTypeRepositoryAware == null
                    ? _unitOfWork?.GetRepository<Models.BillingType>()
                    : _billingTypeRepositoryAware.BillingTypes;

            if (repo == null)
            {
                throw new InvalidOperationException("Cannot retrieve IRepository<BillingType> from UnitOfWork object.");
            }

            // The projection is enumerated once by the loop below, so each item is created and
            // subscribed exactly once.
            var payers = repo.LoadAll().Select(type => new BillingTypeViewModel(type));

            foreach (var payer in payers)
            {
                WeakEventManager<INotifyPropertyChanged, PropertyChangedEventArgs>.AddHandler(payer, nameof(INotifyPropertyChanged.PropertyChanged), OnBillingTypeSelectionStateChanged);
                BillingTypes.Add(payer);
            }

            ApplyTheme();
        }

        protected override void ApplyThemeAction(IThemeEngineTheme theme)
        {
            FilterText = string.Empty;

            var themeBillingTypes = Enumerable.Empty<byte>();

            // Themes always inherit RouteModeThemeEngineTheme so we can't explicitly cast for this type CheckModeThemeEngineTheme.
            // However, all theme models that are "routed" have the same BillingTypes implementation.

            if (theme is IBillingTypesAwareTheme typesTheme && typesTheme.BillingTypes != null)
            {
                themeBillingTypes = typesTheme.BillingTypes;
            }
            else if (ReflectionPropertiesHelper.TryGetProperty(theme, nameof(typesTheme.BillingTypes), out IEnumerable<byte> theBillingTypes) && theBillingTypes != null)
            {
                themeBillingTypes = theBillingTypes;
            }

            IEnumerable<BillingTypeViewModel> billingTypesToSelect;

            // A DefaultTheme selects every billing type, and any other theme selects only those
            // whose Id appears in its id list. Example: ids {2, 5} checked against types 1, 2 and
            // 3 select only type 2.
            bool isCustomYearEndExtractTheme = theme.ThemeType == EThemeType.DefaultTheme;

            if (!isCustomYearEndExtractTheme)
            {
                billingTypesToSelect = BillingTypes.Where(b => themeBillingTypes.Any(id => id == b.Id));
            }
            else
            {
                var billingTypesToSelect2 = BillingTypes;
                billingTypesToSelect = billingTypesToSelect2;
            }

            // Each assignment raises the item's PropertyChanged and so runs the selection handler.
            // While IsThemeApplying is true that handler does not force an item back on, so a
            // theme with no matching ids can leave every item unselected.
            BillingTypes.ForEach(b => b.IsSelected = billingTypesToSelect.Contains(b));
        }

        private void OnBillingTypeSelectionStateChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsSelected changes matter; other property changes on the item are ignored.
            if (e.PropertyName.Equals(nameof(BillingTypeViewModel.IsSelected), StringComparison.OrdinalIgnoreCase))
            {
                BillingTypeViewModel viewModel = sender as BillingTypeViewModel;
                if (viewModel != null && !_isSelectAllToggling && !IsThemeApplying)
                {
                    // If this change left nothing selected, the item just cleared is set back on,
                    // so the user cannot deselect the last item; that nested change re-enters this
                    // handler.
                    if (IsAllUnselected)
                    {
                        viewModel.IsSelected = true;
                    }
                }

                UpdateSelectionStatus();
            }
        }

        private bool CanToggleSelectAll()
        {
            UpdateSelectionStatus();
            // Refreshes the selection flags first. Example: with exactly one item selected and
            // every visible item selected, the command is disabled, since toggling would clear
            // everything.
            return SelectedCount > 1 || VisibleBillingTypes.Any(b => !b.IsSelected);
        }

        private void ToggleSelectAll()
        {
            _isSelectAllToggling = true;
            // Captured once before the loop, so the select-or-clear decision does not flip while
            // items are being updated.
            var isAllSelected = IsAllVisibleSelected;
            VisibleBillingTypes.ForEach(p => p.IsSelected = !isAllSelected);
            if (IsAllUnselected && !IsThemeApplying)
            {
                SelectedIndex = 0;
            }
            _isSelectAllToggling = false;
        }

        private void UpdateSelectionStatus()
        {
            /* Update count to include ALL selected node values, regardless of their filter
             * visibility.
             */
            SelectedCount = BillingTypes.Count(p => p.IsSelected);
            // All returns true on an empty list, so with no billing types loaded IsAllSelected is
            // true while SelectedCount is 0 and HasErrors is set.
            IsAllSelected = BillingTypes.All(p => p.IsSelected);
            IsAllVisibleSelected = VisibleBillingTypes.All(p => p.IsSelected);
            HasErrors = SelectedCount < 1;
        }

        protected override void UpdateTheme(IThemeEngineTheme theme)
        {
            base.UpdateTheme(theme);

            var billingTypes = SelectedBillingTypes.Select(p => p.Id);

            // Themes always inherit RouteModeThemeEngineTheme so we can't explicitly cast for this
            // type CheckModeThemeEngineTheme. However, all theme models that are "routed" have the
            // same BillingTypes implementation.

            if (theme is IBillingTypesAwareTheme typesTheme)
            {
                // The typed theme's BillingTypes list is replaced in place, which requires it to
                // be non-null here.
                typesTheme.BillingTypes.Clear();
                typesTheme.BillingTypes.AddRange(billingTypes);
            }
            else
            {
                // Themes without the interface receive the ids as an array through a reflection
                // setter on a property named BillingTypes.
                ReflectionPropertiesHelper.TrySetProperty(theme, nameof(typesTheme.BillingTypes), billingTypes.ToArray());
            }
        }
    }
}
