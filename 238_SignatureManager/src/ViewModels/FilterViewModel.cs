/*
 * Combines three filter sections (statuses, providers and inactive) into one filter built on
 * FilterViewModelBase. The sections go to the base as its section list, and typed references to
 * them are kept so the rules between sections can be enforced. Filtering is allowed only when the
 * base agrees and some provider choice and some status choice remain. Before each filter pass, the
 * inactive section's ShowSelectProviders mode is brought in line with its selected filters.
 * Removing a chip re-syncs the sections and may rebuild the chip list, clear everything, or set
 * statuses or providers back to "all" and filter again.
 */
using Rallato.Common.Helpers;
using Rallato.Controls.WPF.Shared.ViewModels;
using System.Linq;
using System.Windows.Data;

namespace SignatureManager.ViewModels
{
    public class FilterViewModel : FilterViewModelBase
	{
		/// <summary>
		/// Lock registered with WPF for ActiveFilters, so bindings can synchronize with other
		/// threads that change that collection while holding this object.
		/// </summary>
		private readonly object _syncObject;
		private StatusesFiltersViewModel _statusesFiltersData;
		private ProvidersFilterViewModel _providersFilterData;
		private InactiveFiltersViewModel _inactiveFiltersData;

		public FilterViewModel()
			: this(new StatusesFiltersViewModel(), new ProvidersFilterViewModel(), new InactiveFiltersViewModel())
		{ }

		public FilterViewModel(
			StatusesFiltersViewModel statusesFiltersData,
			ProvidersFilterViewModel providersFilterData,
			InactiveFiltersViewModel inactiveFiltersData)
			: base(new FilterSectionViewModelBase[] { statusesFiltersData, providersFilterData, inactiveFiltersData })
		{
			StatusesFiltersData = statusesFiltersData;
			ProvidersFilterData = providersFilterData;
			InactiveFiltersData = inactiveFiltersData;

			_syncObject = new object();
			BindingOperations.EnableCollectionSynchronization(base.ActiveFilters, _syncObject);
		}

		public StatusesFiltersViewModel StatusesFiltersData
		{
			get { return _statusesFiltersData; }
			set { SetValue(ref _statusesFiltersData, value); }
		}

		public ProvidersFilterViewModel ProvidersFilterData
		{
			get { return _providersFilterData; }
			set { SetValue(ref _providersFilterData, value); }
		}

		public InactiveFiltersViewModel InactiveFiltersData
		{
			get { return _inactiveFiltersData; }
			set { SetValue(ref _inactiveFiltersData, value); }
		}

		protected override bool OnCanFilter(CollectionViewSource viewSource)
		{
			return base.OnCanFilter(viewSource) && AreAnyProvidersIsSelected() && AreAnyStatusesSelected();
		}

		protected override void OnFilter(CollectionViewSource viewSource)
		{
			AdjustSelectInactiveProvidersFilter();

			base.OnFilter(viewSource);
		}

		protected override void OnRemoveFilter(ActiveFilterItemViewModel activeFilter, CollectionViewSource viewSource)
		{
			// Read before the base removes the chip, because the removal can deselect the inactive
			// filter, and afterwards the list must still be rebuilt if one was selected.
			var isInactiveDateFilterIsSelected = InactiveFiltersData.Filters.Any(f => f.IsSelected)
			                                     || InactiveFiltersData.StaticFilters.Any(f => f.IsSelected);

			base.OnRemoveFilter(activeFilter, viewSource);

			// Provider-selection mode stays on only while a regular inactive filter is still
			// selected.
			if (!InactiveFiltersData.Filters.Any(f => f.IsSelected))
			{
				InactiveFiltersData.ShowSelectProviders = false;
			}

			if (isInactiveDateFilterIsSelected)
			{
				BuildActiveFiltersList();
			}

			// With no chips left and no pending provider selection, everything is reset through
			// the full clear path.
			if (!ActiveFilters.Any() && !InactiveFiltersData.ShowSelectProviders)
			{
				OnClearAllFilters(viewSource);
			}

			// If statuses remain selected but no inactive or provider filter does, providers
			// return to "all" (as far as CanCheckAllProviders allows) and filtering reruns. In the
			// opposite case, statuses return to "all".
			if (StatusesFiltersData.Filters.Any(x => x.IsSelected))
			{
				if (!InactiveFiltersData.Filters.Any(f => f.IsSelected)
				    && !(InactiveFiltersData.StaticFilters.Any(f => f.IsSelected)
				         || ProvidersFilterData.Filters.Any(f => f.IsSelected)))
				{
					ProvidersFilterData.IsAllProvidersChecked = ProvidersFilterData.CanCheckAllProviders;
					base.OnFilter(viewSource);
				}
			}
			else
			{
				if (InactiveFiltersData.Filters.Any(f => f.IsSelected)
				    || (InactiveFiltersData.StaticFilters.Any(f => f.IsSelected)
				        || ProvidersFilterData.Filters.Any(f => f.IsSelected)))
				{
					StatusesFiltersData.IsAllStatusesChecked = true;
					base.OnFilter(viewSource);
				}
			}
		}

		/// <summary>
		/// Keeps ShowSelectProviders consistent with the inactive Filters. Example: mode on with
		/// nothing selected turns the mode off; mode off with two filters selected deselects both.
		/// </summary>
		private void AdjustSelectInactiveProvidersFilter()
		{
			if (InactiveFiltersData.ShowSelectProviders)
			{
				if (!InactiveFiltersData.Filters.Any(f => f.IsSelected))
				{
					InactiveFiltersData.ShowSelectProviders = false;
				}
			}
			if (!InactiveFiltersData.ShowSelectProviders)
			{
				if (InactiveFiltersData.Filters.Any(f => f.IsSelected))
				{
					InactiveFiltersData.Filters.ForEach(f => f.IsSelected = false);
				}
			}
		}

		/// <summary>
		/// Chips are added in this order: statuses, providers, inactive. While an inactive filter
		/// is selected or ShowAllProviders is on, provider chips come from SelectedFilters rather
		/// than from the selected Filters.
		/// </summary>
		protected override void BuildActiveFiltersList()
		{
			ActiveFilters.Clear();
			StatusesFiltersData.Filters.Where(f => f.IsSelected).ForEach(AddActiveFilter);

			if (InactiveFiltersData.Filters.Any(f => f.IsSelected) || InactiveFiltersData.ShowAllProviders)
			{
				ProvidersFilterData.SelectedFilters.ForEach(AddActiveFilter);
			}
			else
			{
				ProvidersFilterData.Filters.Where(f => f.IsSelected).ForEach(AddActiveFilter);
			}
			InactiveFiltersData.SelectedFilters.ForEach(AddActiveFilter);
		}

		protected override void ResetIsSelectedForAllFilters()
		{
			base.ResetIsSelectedForAllFilters();

			StatusesFiltersData.IsAllStatusesChecked = true;
			// Providers become "all" only when CanCheckAllProviders permits it.
			ProvidersFilterData.IsAllProvidersChecked = ProvidersFilterData.CanCheckAllProviders;
		}

		protected override bool AreAllFiltersUnselected()
		{
			return base.AreAllFiltersUnselected() && !InactiveFiltersData.ShowSelectProviders;
		}

		/// <summary>
		/// Default means all statuses, all providers, no inactive selection, plus whatever the base
		/// requires.
		/// </summary>
		protected override bool IsFilterInDefaultState()
		{
			return StatusesFiltersData.IsAllStatusesChecked
			       && ProvidersFilterData.IsAllProvidersChecked
			       && !InactiveFiltersData.SelectedFilters.Any()
			       && base.IsFilterInDefaultState();
		}

		/// <summary>
		/// Returns false only when all-providers is off, no provider filter is selected,
		/// ShowAllProviders is off, and the inactive mode gives no selected filter. With
		/// CanCheckAllProviders false, that branch is reached only if Filters is empty, since every
		/// filter must be selected yet none is.
		/// </summary>
		protected virtual bool AreAnyProvidersIsSelected()
		{
			if (!ProvidersFilterData.IsAllProvidersChecked)
			{
				if (ProvidersFilterData.CanCheckAllProviders
				    || !ProvidersFilterData.Filters.Any(f => !f.IsSelected))
				{
					if (!ProvidersFilterData.Filters.Any(f => f.IsSelected) && !InactiveFiltersData.ShowAllProviders)
					{
						if (InactiveFiltersData.ShowSelectProviders)
						{
							return InactiveFiltersData.Filters.Any(f => f.IsSelected);
						}
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// False only when all-statuses is off and no individual status is selected.
		/// </summary>
		protected virtual bool AreAnyStatusesSelected()
		{
			if (!StatusesFiltersData.IsAllStatusesChecked)
			{
				return StatusesFiltersData.Filters.Any(f => f.IsSelected);
			}

			return true;
		}
	}
}
