/*
 * Loads a provider list from a repository and keeps every provider's selection in line with a
 * theme's provider ids. LoadProviders fills Providers and an InactiveProviders subset, subscribes
 * to each item's changes, then calls ApplyTheme, which selects by id or all, and hides or restores
 * inactive providers. A change handler stops the user from clearing the last selection and updates
 * the counts and error flag that the select-all command reads. A guard flag and the base's
 * IsThemeApplying switch off the last-item rule during bulk changes. UpdateTheme writes the ids of
 * the selected providers back.
 */
using Ninject;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.Repository;
using Rallato.Controls.WPF.MVVM;
using Rallato.Controls.WPF.MVVM.Generic;

using Report.Common.Data;
using Report.Common.Models;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ValidationRules;
using Report.Common.ViewModels.NonGeneric;

namespace Report.Common.ViewModels
{
	public class SelectProviderViewModel : SettingsSelectionBaseViewModel
	{
		private readonly IUnitOfWork _unitOfWork;

		/// <summary>
		/// Checked first when loading; _unitOfWork is only used when this is null.
		/// </summary>
		private readonly IProviderRepositoryAware _providersAwareUnitOfWork;

		private bool _hideInactive;

		private bool _isAllSelected;

		private int _selectedCount;

		private string _filterText;

		/// <summary>
		/// True only while ToggleSelectAll runs, so its bulk deselect is not undone by the handler.
		/// </summary>
		private bool _isSelectAllToggling;

		private int _selectedIndex;

		private bool _isAllVisibleSelected;

		public ObservableCollection<ProviderViewModel> InactiveProviders { get; }

		public ObservableCollection<ProviderViewModel> Providers { get; }

		public ObservableCollection<ProviderViewModel> VisibleProviders { get; }

		public int SelectedCount
		{
			get
			{
				return _selectedCount;
			}
			set
			{
				SetValue(ref _selectedCount, value, true, "SelectedCount");
			}
		}

		public int SelectedIndex
		{
			get
			{
				return _selectedIndex;
			}
			set
			{
				// Storing -1 before the requested value means assigning the index it already holds
				// still goes through a change.
				SetValue(ref _selectedIndex, -1, "SelectedIndex");
				SetValue(ref _selectedIndex, value, "SelectedIndex");
			}
		}

		[ThemeProperty]
		public bool HideInactive
		{
			get
			{
				return _hideInactive;
			}
			set
			{
				SetValue(ref _hideInactive, value, true, "HideInactive");
			}
		}

		public bool IsAllSelected
		{
			get
			{
				return _isAllSelected;
			}
			set
			{
				SetValue(ref _isAllSelected, value, "IsAllSelected");
			}
		}

		public bool IsAllVisibleSelected
		{
			get
			{
				return _isAllVisibleSelected;
			}
			set
			{
				SetValue(ref _isAllVisibleSelected, value, "IsAllVisibleSelected");
			}
		}

		public bool IsAllUnselected => Providers.All((ProviderViewModel p) => !p.IsSelected);

		public bool IsAllVisibleUnselected => VisibleProviders.All((ProviderViewModel p) => !p.IsSelected);

		public string FilterText
		{
			get
			{
				return _filterText;
			}
			set
			{
				SetValue(ref _filterText, value, "FilterText");
			}
		}

		public ICommand LoadProvidersCommand { get; }

		public ICommand ToggleSelectAllCommand { get; }

		public ICommand ToggleInactiveCommand { get; }

		/// <summary>
		/// Ninject uses this constructor; the other one is for callers that hold a provider-aware
		/// source directly.
		/// </summary>
		[Inject]
		public SelectProviderViewModel(IUnitOfWork unitOfWork, IFilterThemeService themesService)
			: this(themesService)
		{
			_unitOfWork = unitOfWork;
		}

		public SelectProviderViewModel(IProviderRepositoryAware unitOfWork, IFilterThemeService themesService)
			: this(themesService)
		{
			_providersAwareUnitOfWork = unitOfWork;
		}

		private SelectProviderViewModel(IFilterThemeService themesService)
			: base(themesService)
		{
			SelectedIndex = -1;
			Providers = new ObservableCollection<ProviderViewModel>();
			InactiveProviders = new ObservableCollection<ProviderViewModel>();
			VisibleProviders = new ObservableCollection<ProviderViewModel>();
			LoadProvidersCommand = new RelayCommand<bool[]>(LoadProviders);
			ToggleSelectAllCommand = new RelayCommand(ToggleSelectAll, CanToggleSelectAll);
			ToggleInactiveCommand = new RelayCommand(ToggleInactive);
		}

		private void LoadProviders(bool[] parameter)
		{
			if (_providersAwareUnitOfWork == null && _unitOfWork == null)
			{
				return;
			}
			// Missing, short or null arrays read as false, so secondary and inactive providers are
			// left out unless asked for.
			bool isSecondaryIncluded = Convert.ToBoolean(parameter?.ElementAtOrDefault(0));
			bool isInactiveIncluded = Convert.ToBoolean(parameter?.ElementAtOrDefault(1));
			global::Rallato.Common.Helpers.EnumerableHelper.ForEach(Providers, delegate(ProviderViewModel p)
			{
				// Old items are unsubscribed before the list is cleared so their changes no longer
				// reach the selection logic.
				WeakEventManager<INotifyPropertyChanged, PropertyChangedEventArgs>.RemoveHandler(p, "PropertyChanged", OnProviderSelectionStateChanged);
			});
			Providers.Clear();
			InactiveProviders.Clear();
			IRepository<Provider> repository;
			if (_providersAwareUnitOfWork == null)
			{
				IUnitOfWork unitOfWork = _unitOfWork;
				repository = unitOfWork?.GetRepository<Provider>();
			}
			else
			{
				repository = _providersAwareUnitOfWork.Providers;
			}
			if (repository == null)
			{
				throw new InvalidOperationException("Cannot retrieve IRepository<Provider> from UnitOfWork object.");
			}
			// Inactive providers go into both lists; InactiveProviders is the pool
			// ApplyThemeAction and ToggleInactive move in and out of Providers.
			foreach (ProviderViewModel item in from p in repository.LoadAll()
				where isSecondaryIncluded || !p.IsSecondary
				where isInactiveIncluded || !p.IsInactive
				select new ProviderViewModel(p))
			{
				WeakEventManager<INotifyPropertyChanged, PropertyChangedEventArgs>.AddHandler(item, "PropertyChanged", OnProviderSelectionStateChanged);
				Providers.Add(item);
				if (item.IsInactive)
				{
					InactiveProviders.Add(item);
				}
			}
			// Reapplying the theme restores the saved selection on the new view models.
			ApplyTheme();
		}

		protected override void ApplyThemeAction(IThemeEngineTheme theme)
		{
			if (theme == null)
			{
				return;
			}
			base.ApplyThemeAction(theme);
			// The default theme selects every provider and ignores stored ids.
			bool isAllCheckbox = theme.ThemeType == EThemeType.DefaultTheme;
			FilterText = string.Empty;
			if (HideInactive)
			{
				global::Rallato.Common.Helpers.EnumerableHelper.ForEach(InactiveProviders, delegate(ProviderViewModel p)
				{
					Providers.Remove(p);
				});
			}
			else if (!Providers.Any((ProviderViewModel p) => p.IsInactive))
			{
				global::Rallato.Common.Helpers.EnumerableHelper.ForEach(InactiveProviders, delegate(ProviderViewModel p)
				{
					Providers.Add(p);
				});
			}
			IEnumerable<string> themeProviders = Enumerable.Empty<string>();
			if (theme is IProvidersAwareTheme providersAwareTheme && providersAwareTheme.Providers != null)
			{
				themeProviders = providersAwareTheme.Providers;
			}
			else if (ReflectionPropertiesHelper.TryGetProperty<IEnumerable<string>>(theme, "Providers", out var val) && val != null)
			{
				themeProviders = val;
			}
			// Ids match case-insensitively, so a stored "ab" selects a provider whose Id is "AB".
			IEnumerable<ProviderViewModel> providersToSelect = (isAllCheckbox ? ((IEnumerable<ProviderViewModel>)Providers) : Providers.Where((ProviderViewModel p) => themeProviders.Any((string id) => id.Equals(p.Id, StringComparison.OrdinalIgnoreCase))));
			global::Rallato.Common.Helpers.EnumerableHelper.ForEach(Providers, delegate(ProviderViewModel p)
			{
				p.IsSelected = providersToSelect.Contains(p);
			});
			UpdateSelectionStatus();
		}

		protected override void UpdateTheme(IThemeEngineTheme theme)
		{
			base.UpdateTheme(theme);
			if (theme is IProvidersAwareTheme providersAwareTheme && providersAwareTheme.Providers != null)
			{
				providersAwareTheme.Providers.Clear();
				// The theme's list is refilled in place; otherwise a new array is set by
				// reflection.
				providersAwareTheme.Providers.AddRange(from p in Providers
					where p.IsSelected
					select p.Id);
			}
			else
			{
				ReflectionPropertiesHelper.TrySetProperty(theme, "Providers", (from p in Providers
					where p.IsSelected
					select p.Id).ToArray());
			}
		}

		private void OnProviderSelectionStateChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName.Equals("IsSelected", StringComparison.OrdinalIgnoreCase))
			{
				// If this change left nothing selected, the same provider is selected again,
				// unless it is an inactive one that is hidden, so one selection remains.
				if (sender is ProviderViewModel p && !_isSelectAllToggling && !IsThemeApplying && IsAllUnselected && (!HideInactive || (HideInactive && !p.IsInactive)))
				{
					p.IsSelected = true;
				}
				UpdateSelectionStatus();
			}
		}

		private bool CanToggleSelectAll()
		{
			UpdateSelectionStatus();
			// With one or no selections, the command is enabled only if some visible provider is
			// unselected, so the single remaining choice cannot be cleared.
			if (SelectedCount <= 1)
			{
				return VisibleProviders.Any((ProviderViewModel p) => !p.IsSelected);
			}
			return true;
		}

		private void ToggleSelectAll()
		{
			_isSelectAllToggling = true;
			// When every visible provider is selected the command clears them, otherwise it
			// selects them, skipping inactive ones while they are hidden.
			if (IsAllVisibleSelected)
			{
				global::Rallato.Common.Helpers.EnumerableHelper.ForEach(VisibleProviders, delegate(ProviderViewModel p)
				{
					p.IsSelected = false;
				});
			}
			else
			{
				global::Rallato.Common.Helpers.EnumerableHelper.ForEach(HideInactive ? VisibleProviders.Where((ProviderViewModel p) => !p.IsInactive) : VisibleProviders, delegate(ProviderViewModel p)
				{
					p.IsSelected = true;
				});
			}
			_isSelectAllToggling = false;
		}

		private void ToggleInactive()
		{
			if (!HideInactive)
			{
				foreach (ProviderViewModel inactiveProvider in InactiveProviders)
				{
					// Inactive providers are deselected in both directions, so showing or hiding
					// them never carries a stale selection.
					inactiveProvider.IsSelected = false;
					Providers.Remove(inactiveProvider);
				}
				HideInactive = true;
			}
			else
			{
				foreach (ProviderViewModel inactiveProvider2 in InactiveProviders)
				{
					inactiveProvider2.IsSelected = false;
					Providers.Add(inactiveProvider2);
				}
				HideInactive = false;
			}
		}

		private void UpdateSelectionStatus()
		{
			SelectedCount = Providers.Count((ProviderViewModel p) => p.IsSelected);
			IsAllSelected = Providers.All((ProviderViewModel p) => p.IsSelected);
			IsAllVisibleSelected = VisibleProviders.All((ProviderViewModel p) => p.IsSelected);
			// Zero selected providers puts the view model in error; the index then moves to the
			// first visible row, but not during theme application.
			HasErrors = SelectedCount < 1;
			if (HasErrors && Enumerable.Any(VisibleProviders) && !base.IsThemeApplying)
			{
				SelectedIndex = 0;
			}
		}
	}
}
