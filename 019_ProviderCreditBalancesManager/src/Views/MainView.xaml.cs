/*
 * Code-behind for the balances list: it adds and removes one grid column per provider as rows
 * enter or leave the view model's Balances collection, filters rows by free text, and supplies
 * headers and rows for CSV export. Columns defined in XAML are counted on load, and every column
 * after them is treated as a runtime provider column. DataContextChanged hooks the collection and
 * property handlers. Loaded resolves the cell templates and then runs the first refresh, so
 * provider columns built by that refresh already have their templates. Double-click and a routed
 * command forward to allocation and to the filter box.
 */
using Microsoft.Win32;
using ProviderCreditBalancesManager.Business;
using ProviderCreditBalancesManager.Controls;
using ProviderCreditBalancesManager.Controls.Helpers;
using ProviderCreditBalancesManager.Models;
using ProviderCreditBalancesManager.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using Rallato.Common.Helpers;

namespace ProviderCreditBalancesManager.Views
{
	/// <summary>
	/// Interaction logic for MainView.xaml
	/// </summary>
	public partial class MainView : UserControl, IDataGridCSVSource
	{
		public const string OnlyOneHasBalanceCellTemplateKey = "OnlyOneHasBalanceCellTemplate";
		public const string HasBalanceCellTemplateKey = "HasBalanceCellTemplate";
		public const string NoBalanceCellTemplateKey = "NoBalanceCellTemplate";
		public const string BalancesCollectionViewSourceKey = "BalancesCollectionViewSource";

		/// <summary>
		/// Native handle of the hosting window, set in OnLoad and zero before that.
		/// </summary>
		public static readonly DependencyProperty WindowHandleProperty = DependencyProperty.Register(
			"WindowHandle",
			typeof(IntPtr),
			typeof(MainView),
			new PropertyMetadata(IntPtr.Zero));

		/// <summary>
		/// Routed command whose handler in this class moves keyboard focus to the filter box.
		/// </summary>
		public static RoutedCommand FilterFocusCommand = new RoutedCommand("FilterFocus", typeof(MainView));
		private IMainViewModel _mainViewModel;
		private CollectionViewSource _balancesCollectionViewSource;
		private DataTemplate _onlyOneHasBalanceCellTemplate;
		private DataTemplate _hasBalanceCellTemplate;
		private DataTemplate _noBalanceCellTemplate;
		private GridViewColumnCollection GridColumns;
		/// <summary>
		/// Count of the XAML-defined columns, taken on load; columns at or past this index are
		/// provider columns.
		/// </summary>
		private int NumberOfStaticColumns;
        private const int DefaultProviderColumnWidth = 72;

        public MainView() {
			InitializeComponent();
			DataContextChanged += OnDataContextChanged;
			Loaded += OnLoad;
		}

		public IntPtr WindowHandle
		{
			get { return (IntPtr)GetValue(WindowHandleProperty); }
			set { SetValue(WindowHandleProperty, value); }
		}

		public bool ExportSelectedItemOnly { get; set; }

		public bool ExportHeaders { get; set; }

		void OnLoad(object sender, RoutedEventArgs e) {

			_balancesCollectionViewSource = FindResource(BalancesCollectionViewSourceKey) as CollectionViewSource;

			_onlyOneHasBalanceCellTemplate = FindResource(OnlyOneHasBalanceCellTemplateKey) as DataTemplate;
			_hasBalanceCellTemplate = FindResource(HasBalanceCellTemplateKey) as DataTemplate;
			_noBalanceCellTemplate = FindResource(NoBalanceCellTemplateKey) as DataTemplate;

            GridColumns = (_balancesList.View as GridView).Columns;

            // The list starts sorted by its first column.
            GridViewHeader.Sort(_balancesList, GridColumns[0]);

            // This must be counted before the refresh below adds provider columns, or those
            // columns would be treated as fixed and never cleared on Reset.
            NumberOfStaticColumns = GridColumns.Count;

            if (_mainViewModel.RefreshCommand.CanExecute(null)) {
				_mainViewModel.RefreshCommand.Execute(null);
			}

			var window = Window.GetWindow(this);
			WindowHandle = new WindowInteropHelper(window).Handle;
		}

		void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
			if (e.NewValue is INotifyPropertyChanged viewModel) {
				viewModel.PropertyChanged += OnViewModelPropertyChanged;
			}

			ApplyNewDataContext(e.OldValue as IMainViewModel, e.NewValue as IMainViewModel);
		}

		void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e) {
			// The property change may be raised off the UI thread, so the handler runs on the
			// dispatcher, where showing a MessageBox is allowed.
			Application.Current.Dispatcher.Invoke(() => {
				if (e.PropertyName == nameof(MainViewModel.HasIncorrectProviders)) {
					var mainViewModel = DataContext as MainViewModel;
					// The message appears only when the flag is true; a missing or differently
					// typed DataContext counts as false.
					if (mainViewModel?.HasIncorrectProviders ?? false) {					
						MessageBox.Show(
							Parent as Window,
							"There is a problem with one or more transaction provider IDs. Please contact Pelnero Support for assistance.",
							"Pelnero Dental Systems",
							MessageBoxButton.OK,
							MessageBoxImage.Error);
					}
				}
			});	
		}

		/// <summary>
		/// Moves the CollectionChanged handler from the old view model to the new one; a null new
		/// context leaves _mainViewModel on the previous view model.
		/// </summary>
		void ApplyNewDataContext(IMainViewModel oldDataContext, IMainViewModel newDataContext) {
			if (oldDataContext != null) {
				oldDataContext.Balances.CollectionChanged -= OnBalancesCollectionChanged;
			}
			if (newDataContext != null) {
				newDataContext.Balances.CollectionChanged += OnBalancesCollectionChanged;
				_mainViewModel = newDataContext;
			}
		}

		void OnBalancesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			// Replace and Move actions change no columns.
			switch (e.Action) {
				case NotifyCollectionChangedAction.Add:
					AddProvidersColumns(e.NewItems.OfType<IProviderBalanceInfo>());
					break;
				case NotifyCollectionChangedAction.Remove:
					RemoveProvidersColumns(e.OldItems.OfType<IProviderBalanceInfo>());
					break;
                case NotifyCollectionChangedAction.Reset:
                    ClearProvidersColumns();
                    break;
			}
		}

        private void ClearProvidersColumns() {

            // The snapshot from ToList is needed because removing from the live collection while
            // enumerating it would throw; Skip keeps the fixed columns.
            foreach (var column in GridColumns.Skip(NumberOfStaticColumns).ToList()) {

                GridColumns.Remove(column);
            }
        }

		void RemoveProvidersColumns(IEnumerable<IProviderBalanceInfo> removedBalancesInfos) {
			foreach (Provider provider in removedBalancesInfos.SelectMany(i => i.Providers)) {
				// A provider's column goes only when no remaining balance still contains that
				// provider, and the column is found by header text equal to its DisplayString.
				if (_mainViewModel.Balances.All(b => !b.ContainsProvider(provider))) {
					var providerColumn = GridColumns.FirstOrDefault(c => provider.DisplayString.Equals((string)c.Header));
					if (providerColumn != null) {
                        GridColumns.Remove(providerColumn);
					}
				}
			}
		}

		void AddProvidersColumns(IEnumerable<IProviderBalanceInfo> newBalancesInfos) {
			// Only providers that appear as keys in the new items' CreditBalances get columns.
			foreach (Provider provider in newBalancesInfos.SelectMany(b => b.CreditBalances).Select(kv => kv.Key)) {
				// True when a column with this header already exists, so a column is built only
				// when it is false.
				var needToAddProvider = GridColumns.Any(c => provider.DisplayString.Equals(c.Header));
				if (!needToAddProvider) {
					//insert provider column in alphabetical order
					var insertOnPosition = 3;
					while (insertOnPosition < GridColumns.Count && ((string)GridColumns[insertOnPosition].Header).CompareTo(provider.DisplayString) < 0) {
						insertOnPosition++;
					}
					insertOnPosition = Math.Min(insertOnPosition, GridColumns.Count);
					var gridViewColumn = BuildNewProviderColumn(provider.DisplayString);
					GridColumns.Insert(insertOnPosition, gridViewColumn);
					// Header click and sort handling is enabled only after the column is in the
					// collection.
					GridViewHeader.EnableHeaderLogicFor(_balancesList, gridViewColumn);
				}
			}
		}

		/// <summary>
		/// The template selector is keyed to the header and picks among the three templates
		/// resolved on load. The sort property is the header text, which is not a property name of
		/// IProviderBalanceInfo, so export uses the provider branch for it.
		/// </summary>
		private GridViewColumn BuildNewProviderColumn(string header) {
			var gridViewColumn = new GridViewColumn {
				Header = header,
				Width = DefaultProviderColumnWidth,		
				CellTemplateSelector = new CellTemplateSelector(header) {
					OnlyOneHasBalanceCellTemplate = _onlyOneHasBalanceCellTemplate,	
					HasBalanceCellTemplate = _hasBalanceCellTemplate,
					NoBalanceCellTemplate = _noBalanceCellTemplate,
					IsAllProvidersSelected = _mainViewModel.IsAllProvidersSelected,
				},
			};
            
			GridViewHeader.SetCustomComparer(gridViewColumn, new ProviderColumnCustomSorter(header));
			GridViewHeader.SetSortProperty(gridViewColumn, header);

            return gridViewColumn;
        }

		void OnFilterTextChanged(object sender, TextChangedEventArgs e) {
			// Refresh runs OnBalancesFilter again for every item.
			_balancesCollectionViewSource.View.Refresh();
		}

		/// <summary>
		/// Matches the text as a case-insensitive substring of the guarantor name, status, billing
		/// type or balance, so "smi" keeps a row for guarantor "Smith". Blank or whitespace text
		/// accepts every row.
		/// </summary>
		private void OnBalancesFilter(object sender, FilterEventArgs e) {
			if (string.IsNullOrWhiteSpace(_filterTextBox.Text)) {
				e.Accepted = true;
				return;
			}

			var item = e.Item as IProviderBalanceInfo;

			e.Accepted = 
				(item.GuarantorName.IndexOf(_filterTextBox.Text, StringComparison.OrdinalIgnoreCase) >= 0) ||
				(item.Status.IndexOf(_filterTextBox.Text, StringComparison.OrdinalIgnoreCase) >= 0) ||
				(item.BillingType.ToString().IndexOf(_filterTextBox.Text, StringComparison.OrdinalIgnoreCase) >= 0) ||
				(item.Balance.ToString().IndexOf(_filterTextBox.Text, StringComparison.OrdinalIgnoreCase) >= 0);
		}

		public IEnumerable<string> Headers {
			get {
				// Headers come in the current column order, provider columns included, so they
				// line up with the values from SerializeToStringEnumeration.
				return ExportHeaders ? GridColumns.OfType<GridViewColumn>().Select(c => (string)c.Header) : Enumerable.Empty<string>();
			}
		}

		/// <summary>
		/// Rows are produced lazily, either the selected item alone or every row of the filtered,
		/// sorted view.
		/// </summary>
		public IEnumerable<IEnumerable<string>> Rows {
			get {
				var providerBalanceInfoType = typeof (IProviderBalanceInfo);
				if (ExportSelectedItemOnly) {
					yield return SerializeToStringEnumeration(providerBalanceInfoType,
						_balancesList.SelectedValue as IProviderBalanceInfo);
				} else {
					foreach (IProviderBalanceInfo balanceInfo in _balancesCollectionViewSource.View.OfType<IProviderBalanceInfo>()) {
						yield return SerializeToStringEnumeration(providerBalanceInfoType, balanceInfo);
					}
				}
			}
		}

		private IEnumerable<string> SerializeToStringEnumeration(Type providerBalanceInfoType, IProviderBalanceInfo balanceInfo) {
			foreach (var gridViewColumn in GridColumns) {
                var sortProperty = GridViewHeader.GetSortProperty(gridViewColumn);
				// Fixed columns sort by a real property name, and that property's value is
				// exported as text. Any other column is a provider column.
				var propInfo = providerBalanceInfoType.GetProperty(sortProperty);
				if (propInfo != null) {
					yield return propInfo.GetValue(balanceInfo).ToString();
				} else {
					var hasCreditBalance = balanceInfo.HasCreditBalanceByDisplayString(sortProperty);
					var providerId = balanceInfo.GetProviderIdByDisplayString(sortProperty);
					// A provider cell exports " = " when the allocation is equal, "$" when a
					// credit balance exists, and empty text when there is none.
					yield return hasCreditBalance ? balanceInfo.IsAllocationEqual(providerId, _mainViewModel.IsAllProvidersSelected) ? " = " : "$" : string.Empty;
				}
			}
		}

		private void OnBalanceItemDoubleClick(object sender, MouseButtonEventArgs e) {
			if (_mainViewModel != null) {
				// A null command counts as not executable, so nothing runs.
				if (_mainViewModel.AllocateCommand?.CanExecute(_balancesList.SelectedItem) ?? false) {
					_mainViewModel.AllocateCommand.Execute(_balancesList.SelectedItem);
				}
			}
		}

		private void OnFilterFocusExecuted(object sender, ExecutedRoutedEventArgs e) {
			_filterTextBox.Focus();
		}
	}
}
