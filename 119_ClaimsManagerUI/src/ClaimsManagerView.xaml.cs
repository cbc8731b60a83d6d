/*
 * Runs the claims window: View takes a view model and shows the window modally only when it
 * creates the named mutex; otherwise it only tries to bring the window titled by this instance's
 * Title to the foreground. Before showing, it hooks the refresh events to a wait cursor, builds
 * two button bars, sets the DataContext and applies saved settings. Once loaded, it blacks out
 * picker dates older than ten years or after today, and re-applies this whenever the picker's
 * display range changes, until OnClosed detaches those handlers. The claims grid is filtered on
 * visible columns only, sorted with a natural comparer and copied as tab-separated text, and
 * settings are saved on closing.
 */
using ClaimsManager.Core;
using ClaimsManager.Entities;
using Rallato.Common;
using Rallato.Common.Claims;
using Rallato.Common.Helpers;
using Rallato.Controls.WPF.Custom;
using Rallato.Controls.WPF.Custom.Helpers;
using Rallato.SettingsEngine;
using Brivino.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using PelneroModulesButtonBar = Rallato.Controls.WPF.PelneroModulesButtonBar;

namespace ClaimsManager.UI
{
	/// <summary>
	/// Interaction logic for ClaimsManagerView.xaml
	/// </summary>
	public partial class ClaimsManagerView : IClaimsManagerView, ISettingEngineAware
	{
		/// <summary>
		/// Read by ResetWidthForHiddenColumns as the width to give hidden columns; it defaults to
		/// 0, which leaves a column unchanged.
		/// </summary>
		public static readonly DependencyProperty ColumnDefaultWidthProperty = DependencyProperty.RegisterAttached("ColumnDefaultWidth", typeof(double), typeof(ClaimsManagerView), new PropertyMetadata(0.0));
		/// <summary>
		/// Key that FilteredClaims_OnFilter matches against fixed field names; a column left at the
		/// null default never takes part in the search.
		/// </summary>
		public static readonly DependencyProperty ColumnNameProperty = DependencyProperty.RegisterAttached("ColumnName", typeof(string), typeof(ClaimsManagerView), new PropertyMetadata(null, null));

		#region Privates



		private readonly ILog log = Logging.MakeLogger<ClaimsManagerView>();


		private PelneroModulesButtonBar.PelneroModulesButtonBar pelneroModulesButtonBar;

		private PelneroModulesButtonBar.PelneroModulesButtonBar personalInformationButtonBar;

		private ClaimsManagerViewModel vm;

		/// <summary>
		/// Kept so OnClosed can remove the same delegate instance that OnLoaded added.
		/// </summary>
		private EventHandler displayDateStartChanged;

		private EventHandler displayDateEndChanged;
        #endregion

        public ClaimsManagerView ()
		{
			InitializeComponent();
			Loaded += OnLoaded;
			Closed += OnClosed;
		}

		public static double GetColumnDefaultWidth(DependencyObject obj)
		{
			return (double)obj.GetValue(ColumnDefaultWidthProperty);
		}

		public static void SetColumnDefaultWidth(DependencyObject obj, double value)
		{
			obj.SetValue(ColumnDefaultWidthProperty, value);
		}

		public static string GetColumnName(DependencyObject obj)
		{
			return (string)obj.GetValue(ColumnNameProperty);
		}

		public static void SetColumnName(DependencyObject obj, string value)
		{
			obj.SetValue(ColumnNameProperty, value);
		}

		public void View(ClaimsManagerViewModel claimsManagerViewModel)
		{
			PelneroBringToFront pelneroBringToFront = new PelneroBringToFront();
			// The mutex is created already owned and is disposed only after ShowDialog returns, so
			// its name is held for the whole time the window is open.
			using (Mutex mutex = new Mutex(true, "ClaimsManagerView", out bool createdNew))
			{
				pelneroBringToFront.ReliableSetWindowToForeground(base.Title);
				if (createdNew)
				{
					vm = claimsManagerViewModel;
					vm.RefreshTriggered += delegate
					{
						UseWaitCursor(true);
					};
					vm.RefreshComplete += delegate
					{
						UseWaitCursor(false);
					};
					AddPelneroModulesToButtonBar();
					AddPersonalInformationButtonBar();
					base.DataContext = vm;
					// Uses the same key that Window_Closing writes under, and runs after
					// DataContext is set so ApplySavedSettings can reach vm.
					SettingsEngine.ApplySettingFile(this, "ClaimsManagerView");
					ShowDialog();
				}
			}
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Applied once for the initial display range; the handlers below then repeat it each
			// time the range changes.
			AddBlackoutStartDates();
			AddBlackoutEndDates();
			displayDateStartChanged = delegate
			{
				AddBlackoutStartDates();
			};
			displayDateEndChanged = delegate
			{
				AddBlackoutEndDates();
			};
			DependencyPropertyDescriptor.FromProperty(DateRangePicker.DisplayDateStartProperty, typeof(DateRangePicker)).AddValueChanged(ClaimsDateRangePicker, displayDateStartChanged);
			DependencyPropertyDescriptor.FromProperty(DateRangePicker.DisplayDateEndProperty, typeof(DateRangePicker)).AddValueChanged(ClaimsDateRangePicker, displayDateEndChanged);
			ResetWidthForHiddenColumns();
		}

		/// <summary>
		/// Blacks out from the display start through the day before today minus ten years, only
		/// when the display start is earlier than that limit; e.g. a display start twelve years
		/// back gets roughly two years blacked out.
		/// </summary>
		private void AddBlackoutStartDates()
		{
			DateTime today = DateTime.Today;
			DateTime minValue = today.AddYears(-10);
			if (minValue > ClaimsDateRangePicker.DisplayDateStart.Date)
			{
				ClaimsDateRangePicker.AddBlackoutDates(ClaimsDateRangePicker.DisplayDateStart, DateTime.Today.AddYears(-10).AddDays(-1.0));
			}
		}

		/// <summary>
		/// When the display range reaches past today, blacks out from tomorrow through the day
		/// MonthEnd gives for today.
		/// </summary>
		private void AddBlackoutEndDates()
		{
			if (DateTime.Today < ClaimsDateRangePicker.DisplayDateEnd.Date)
			{
				ClaimsDateRangePicker.AddBlackoutDates(DateTime.Today.AddDays(1.0), DateTime.Today.MonthEnd());
			}
		}

		private void UseWaitCursor(bool useCursor)
		{
			Mouse.OverrideCursor = (useCursor ? Cursors.Wait : null);
		}

		private void OnSearch(object sender, ExecutedRoutedEventArgs e)
		{
			// Refreshing the default view makes FilteredClaims_OnFilter run again for every item
			// with the current search text.
			CollectionViewSource.GetDefaultView(ClaimsDG.ItemsSource).Refresh();
		}

		/// <summary>
		/// Accepts everything when the search box is empty or the item is not a ClaimModel;
		/// otherwise accepts on the first visible column whose text contains the lowered search
		/// text, e.g. "ABC" becomes "abc" and matches a visible CarrierName containing "Abc".
		/// </summary>
		private void FilteredClaims_OnFilter(object sender, FilterEventArgs e)
		{
			ClaimModel claimModel = e.Item as ClaimModel;
			if (claimModel == null || string.IsNullOrEmpty(SearchBox.Text))
			{
				e.Accepted = true;
				return;
			}
			string searchText = SearchBox.Text.ToLower();
			string statusDescription = ClaimSentStatusHelper.StatusDescriptionFromInt(claimModel.ClaimStatus);
			string twoDigitDateFormat = RegionSpecificStringGetter.GetSmallDateFormat();
			string insuranceType = EnumHelper.StringValue<EClaimInsType>(claimModel.InsuranceType);
			// Deferred query, so each Contains below enumerates the columns again and reflects
			// their visibility at that moment.
			IEnumerable<string> source = from c in ClaimsDG.Columns.OfType<DataGridColumn>()
	
			where c.Visibility == Visibility.Visible
	
			select c into column
	
			select GetColumnName(column);
			// Formatted dates are not lowered, so search text that is lowered only matches the
			// digits and separators of the format.
			if (source.Contains("ClaimDate") && claimModel.ClaimDate.ToString(twoDigitDateFormat).Contains(searchText))
			{
				e.Accepted = true;
				return;
			}
			if (source.Contains("UpdatedDate") && claimModel.UpdatedDate.ToString(twoDigitDateFormat).Contains(searchText))
			{
				e.Accepted = true;
				return;
			}
			if (source.Contains("PatientName") && !string.IsNullOrWhiteSpace(claimModel.PatientName) && claimModel.PatientName.ToLower().Contains(searchText))
			{
				e.Accepted = true;
				return;
			}
			if (source.Contains("Subscriber") && !string.IsNullOrWhiteSpace(claimModel.Subscriber) && claimModel.Subscriber.ToLower().Contains(searchText))
			{
				e.Accepted = true;
				return;
			}
			if (source.Contains("PatientDOB") && claimModel.PatientDOB.ToString(twoDigitDateFormat).Contains(searchText))
			{
				e.Accepted = true;
				return;
			}
			if (source.Contains("SubscriberId") && !string.IsNullOrWhiteSpace(claimModel.SubscriberId) && claimModel.SubscriberId.ToLower().Contains(searchText))
			{
				e.Accepted = true;
				return;
			}
			if (source.Contains("CarrierName") && !string.IsNullOrWhiteSpace(claimModel.CarrierName) && claimModel.CarrierName.ToLower().Contains(searchText))
			{
				e.Accepted = true;
				return;
			}
			if (source.Contains("PayorId") && !string.IsNullOrWhiteSpace(claimModel.PayorId) && claimModel.PayorId.ToLower().Contains(searchText))
			{
				e.Accepted = true;
				return;
			}
			if (source.Contains("ClaimStatus") && !string.IsNullOrWhiteSpace(statusDescription) && statusDescription.ToLower().Contains(searchText))
			{
				e.Accepted = true;
				return;
			}
			if (source.Contains("IsPreAuth") && ClaimSentStatusHelper.GetBoolToYesNo(claimModel.IsPreAuth).ToLower().Contains(searchText))
			{
				e.Accepted = true;
				return;
			}
			if (source.Contains("InsuranceType") && !string.IsNullOrWhiteSpace(insuranceType) && insuranceType.ToLower().Contains(searchText))
			{
				e.Accepted = true;
				return;
			}
			if (source.Contains("EOBReceived") && ClaimSentStatusHelper.GetBoolToYesNo(claimModel.EOBReceived).ToLower().Contains(searchText))
			{
				e.Accepted = true;
				return;
			}
			if (source.Contains("BillingProviderID") && !string.IsNullOrWhiteSpace(claimModel.BillingProviderID) && claimModel.BillingProviderID.ToLower().Contains(searchText))
			{
				e.Accepted = true;
				return;
			}
			if (source.Contains("BilledAmount") && claimModel.BilledAmount.ToString().ToLower().Contains(searchText))
			{
				e.Accepted = true;
				return;
			}
			if (source.Contains("ClaimAge") && !string.IsNullOrWhiteSpace(claimModel.ClaimAge) && claimModel.ClaimAge.ToLower().Contains(searchText))
			{
				e.Accepted = true;
				return;
			}
			if (source.Contains("HasAttachments") && ClaimSentStatusHelper.GetBoolToYesNo(claimModel.HasAttachments).ToLower().Contains(searchText))
			{
				e.Accepted = true;
				return;
			}
			// Last check assigns its result directly, so a claim that matched none of the visible
			// columns is rejected.
			e.Accepted = (source.Contains("PartiallyPaid") && ClaimSentStatusHelper.GetBoolToYesNo(claimModel.PartiallyPaid).ToLower().Contains(searchText));
		}

		private void notesPanel_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			vm.RunClaimStatusList();
		}

		/// <summary>
		/// Looks up template parts by name; when a part is missing from the template its step is
		/// skipped.
		/// </summary>
		private void ToolBar_Loaded(object sender, RoutedEventArgs e)
		{
			ToolBar toolBar = sender as ToolBar;
			if (toolBar != null)
			{
				if (toolBar.Template.FindName("OverflowGrid", toolBar) is FrameworkElement frameworkElement)
				{
					frameworkElement.Visibility = Visibility.Collapsed;
				}
				if (toolBar.Template.FindName("MainPanelBorder", toolBar) is FrameworkElement frameworkElement2)
				{
					frameworkElement2.Margin = default(Thickness);
				}
			}
		}

		public SettingsArray GetSaveSettings()
		{
			SettingsArray settingsArray = new SettingsArray();
			// GetSaveSettings and ApplySavedSettings handle the same three parts in the same
			// order: window, view model, grid.
			settingsArray.AddWPFFormInfo(this, true, true);
			settingsArray.AddSaveSettingsInfo(vm);
			settingsArray.AddWpfDataGridInfo(ClaimsDG);
			return settingsArray;
		}

		public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
		{
			try
			{
				settings.ApplyWPFFormInfo(this);
				settings.ApplySaveSettingsInfo(vm);
				settings.ApplyWpfDataGridInfo(ClaimsDG);
			}
			catch (Exception ex)
			{
				// Errors are logged and not rethrown, so parts applied before the failure stay
				// applied.
				log.Error("Error applying settings : ", ex);
			}
		}

		/// <summary>
		/// Gives hidden columns narrower than their ColumnDefaultWidth that width; e.g. ActualWidth
		/// 0 with default 80 gets Width 80, while a column left at the default of 0 is skipped
		/// because 0 &lt; 0 is false.
		/// </summary>
		private void ResetWidthForHiddenColumns()
		{
			foreach (DataGridColumn item in from c in ClaimsDG.Columns.OfType<DataGridColumn>()
	
			where c.Visibility != Visibility.Visible
	
			where c.ActualWidth < GetColumnDefaultWidth(c)
	
			select c)
			{
				item.Width = GetColumnDefaultWidth(item);
			}
		}

		private void Window_Closing(object sender, CancelEventArgs e)
		{
			// Writes under the key that View reads before the window is shown.
			SettingsEngine.GenerateSettingFile(this, "ClaimsManagerView");
		}

		private void OnClosed(object sender, EventArgs e)
		{
			// Null checks cover a window closed before OnLoaded assigned the handlers; clearing
			// them prevents a second removal.
			if (displayDateStartChanged != null)
			{
				DependencyPropertyDescriptor.FromProperty(DateRangePicker.DisplayDateStartProperty, typeof(DateRangePicker)).RemoveValueChanged(ClaimsDateRangePicker, displayDateStartChanged);
				displayDateStartChanged = null;
			}
			if (displayDateEndChanged != null)
			{
				DependencyPropertyDescriptor.FromProperty(DateRangePicker.DisplayDateEndProperty, typeof(DateRangePicker)).RemoveValueChanged(ClaimsDateRangePicker, displayDateEndChanged);
				displayDateEndChanged = null;
			}
		}

		private void AddPelneroModulesToButtonBar()
		{
			// Labels show only when the bar is at least 400 wide.
			pelneroModulesButtonBar = new PelneroModulesButtonBar.PelneroModulesButtonBar(vm.Buttons)
			{
				ShowToolbarName = false,
				MinLabelVisibilityWidth = 400.0,
				Padding = new Thickness(6.0, 5.0, 10.0, 0.0)
			};
			ModuleButtonBar.Children.Add(pelneroModulesButtonBar);
		}

		private void AddPersonalInformationButtonBar()
		{
			personalInformationButtonBar = new PelneroModulesButtonBar.PelneroModulesButtonBar(vm.PersonalInformationButtons)
			{
				ShowToolbarName = false,
				MinLabelVisibilityWidth = 300.0,
				Background = new SolidColorBrush(Colors.Transparent)
			};
			PersonalInformationGrid.Children.Add(personalInformationButtonBar);
		}

		private void OnClaimsDataGridSorting(object sender, DataGridSortingEventArgs e)
		{
			ListCollectionView listCollectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(ClaimsDG.ItemsSource);
			// Direction toggles: ascending becomes descending, while descending or unsorted
			// becomes ascending.
			e.Column.SortDirection = ((e.Column.SortDirection == ListSortDirection.Ascending) ? ListSortDirection.Descending : ListSortDirection.Ascending);
			// The view must be a ListCollectionView or this cast throws; setting e.Handled keeps
			// the DataGrid from applying its own sort on top of CustomSort.
			listCollectionView.CustomSort = new ColumnNaturalComparer(e.Column);
			e.Handled = true;
		}

		private void OnClaimsDataGridMouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{			
			// Opens the header menu only when the right button is released over the column
			// headers, not over rows.
			if (ClaimsDG.GetVisualChildren<DataGridColumnHeadersPresenter>().FirstOrDefault()?.IsMouseOver ?? false)
			{
				HeaderPopupMenu.IsOpen = true;
			}
		}

		private void CopyToClipBoardButton_OnClick(object sender, RoutedEventArgs e)
		{
			string text = string.Empty;
			List<string> list = new List<string>();
			// Builds a header row in which each header is followed by a tab, and collects the
			// matching SortMemberPath values in column order for vm to format the rows.
			foreach (DataGridTextColumn column in ClaimsDG.Columns)
			{
				if (column.Visibility == Visibility.Visible)
				{
					text = text + (column.Header?.ToString() + "\t");
					list.Add(column.SortMemberPath);
				}
			}
			string data = text + "\r\n" + vm.GetDataAsString(list);
			vm.CopyToClipboard(data);
		}

		private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// While the patient info area shows a vertical scrollbar, these three grids are capped
			// at 100; when it is collapsed they grow without limit.
			if (this.ScrollViewerPatientInfo.ComputedVerticalScrollBarVisibility == Visibility.Collapsed)
			{
				ProcedureDataGrid.MaxHeight = double.PositiveInfinity;
			}
			else
			{
				ProcedureDataGrid.MaxHeight = 100.0;
			}
			if (this.ScrollViewerPatientInfo.ComputedVerticalScrollBarVisibility == Visibility.Collapsed)
			{
				AttachmentsSentDataGrid.MaxHeight = double.PositiveInfinity;
			}
			else
			{
				AttachmentsSentDataGrid.MaxHeight = 100.0;
			}
			if (this.ScrollViewerPatientInfo.ComputedVerticalScrollBarVisibility == Visibility.Collapsed)
			{
				AttachmentStatusDataGrid.MaxHeight = double.PositiveInfinity;
			}
			else
			{
				AttachmentStatusDataGrid.MaxHeight = 100.0;
			}
		}

		private void NavigateToShareFeedBack(object sender, RequestNavigateEventArgs e)
		{
			try
			{
				Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri)
				{
					UseShellExecute = true
				});
				// Handled is set only after Process.Start succeeds; on failure the error is logged
				// and the event stays unhandled.
				e.Handled = true;
			}
			catch (Exception ex)
			{
				log.Error("Failed to launch web browser : ", ex);
			}
		}
	}
}
