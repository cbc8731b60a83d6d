/*
 * Code-behind for a provider picker that shows one provider list through two CollectionViewSource
 * resources found by key. The filtered view holds selected providers and those matching the search
 * box text; the non-filtered view holds everything else. Checking or unchecking an item, or
 * running the filter command, refreshes both views so items move between them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Rallato.Controls.WPF.Shared.ViewModels;

namespace SignatureManager.Views
{
	/// <summary>
	/// Interaction logic for ProvidersFilterView.xaml
	/// </summary>
	public partial class ProvidersFilterView : UserControl
	{

		#region Variables

		/// <summary>
		/// Resource keys looked up by TriggerFilter; a view whose resource is not found is simply
		/// not refreshed.
		/// </summary>
		public static readonly string FilteredDataKey = "FilteredDataKey";
		public static readonly string NonFilteredDataKey = "NonFilteredDataKey";
		/// <summary>
		/// Label for the "all" entry, defaulting to "All providers".
		/// </summary>
		public static readonly DependencyProperty AllItemNameProperty = DependencyProperty.Register("AllItemName", typeof(string), typeof(ProvidersFilterView), new PropertyMetadata("All providers"));

		#endregion

		#region Constructors

		public ProvidersFilterView()
		{
			InitializeComponent();
		}

		#endregion

		#region Properties

		public string AllItemName
		{
			get { return (string)GetValue(AllItemNameProperty); }
			set { SetValue(AllItemNameProperty, value); }
		}

		#endregion

		#region Methods

		private void OnFilterFilteredData(object sender, FilterEventArgs e)
		{
			FilterItemViewModel provider = e.Item as FilterItemViewModel;
			if (provider != null)
			{
				if (!string.IsNullOrWhiteSpace(FilterBox.Text))
				{
					// Case-insensitive substring match done through ToLower. Selected providers
					// always pass, so they stay visible while searching; for example, text "ab"
					// accepts "Labs" and any checked item.
					e.Accepted = provider.Label.ToLower().Contains(FilterBox.Text.ToLower()) || provider.IsSelected;
				}
				else
				{
					// With blank search text, only checked providers appear here.
					e.Accepted = provider.IsSelected;
				}
			}
			else
			{
				// Items that are not FilterItemViewModel are rejected here but accepted by the
				// other view.
				e.Accepted = false;
			}
		}

		private void OnFilterNonFilteredData(object sender, FilterEventArgs e)
		{
			FilterItemViewModel provider = e.Item as FilterItemViewModel;
			if (provider != null)
			{
				if (!string.IsNullOrWhiteSpace(FilterBox.Text))
				{
					// The exact complement of the filtered view's test, so each provider appears
					// in exactly one of the two lists.
					e.Accepted = !provider.Label.ToLower().Contains(FilterBox.Text.ToLower()) && !provider.IsSelected;
				}
				else
				{
					e.Accepted = !provider.IsSelected;
				}
			}
			else
			{
				e.Accepted = true;
			}
		}

		private void OnFilter(object sender, ExecutedRoutedEventArgs e)
		{
			TriggerFilter();
		}

		private void OnItemChecked(object sender, RoutedEventArgs e)
		{
			TriggerFilter();
		}

		private void OnItemUnchecked(object sender, RoutedEventArgs e)
		{
			TriggerFilter();
		}

		/// <summary>
		/// Both views are refreshed because a single check change moves an item from one list to
		/// the other; View can be null before the source has data.
		/// </summary>
		private void TriggerFilter()
		{
			CollectionViewSource filteredData = TryFindResource(FilteredDataKey) as CollectionViewSource;
			if (filteredData != null)
			{
				filteredData.View?.Refresh();
			}

			CollectionViewSource nonfilteredData = TryFindResource(NonFilteredDataKey) as CollectionViewSource;
			if (nonfilteredData != null)
			{
				nonfilteredData.View?.Refresh();
			}
		}

		#endregion
	}
}
