/*
 * Shows a modal filter dialog whose view model comes from a kernel built with the filter module,
 * and returns the chosen report options only when the dialog is confirmed.
 */
using Rallato.Persist.Core;
using Ninject;
using System.Windows;
using System.Windows.Threading;
using Rallato.Persist.Common;
using Report.InsurancePaymentSummary.Models;
using Report.InsurancePaymentSummary.Properties;
using Report.InsurancePaymentSummary.ViewModels;
using Report.InsurancePaymentSummary.Views;

namespace Report.InsurancePaymentSummary
{
	/// <summary>
	/// Filter class.
	/// </summary>
	public static class Filter
	{
		/// <summary>
		/// Launches the filter.
		/// </summary>
		/// <param name="options">The options.</param>
		/// <returns>Returns the result of the "OK" command as bool.</returns>
		public static bool Launch(out ReportOptionsData options)
		{
			bool result;

			// The kernel and everything it resolves are used only inside this block, so the
			// options are read from the view model before the kernel is disposed.
			using (var kernel = new StandardKernel(new InsurancePaymentSummaryFilterModule()))
			{
				FilterViewModel viewModel = kernel.Get<FilterViewModel>();

				var filterView = new FilterView { DataContext = viewModel };

				Window window = new Window
				            {
				                    SizeToContent = SizeToContent.WidthAndHeight,
				                    WindowStyle = WindowStyle.SingleBorderWindow,
				                    ResizeMode = ResizeMode.NoResize,
				                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
				                    Content = filterView,
				                    Title = Resources.Title
				            };

				bool? dialogResult = window.ShowDialog();

				// ShowDialog returns null or false when the window closes without confirming, so
				// only true counts as OK.
				result = dialogResult == true;

				// Helps prevent memory leaks
				window.Content = null;
				System.GC.Collect();

				// Options is null when not confirmed; the as cast also gives null when confirmed
				// if GetOptionsData returns a different type.
				options = result ? viewModel.GetOptionsData() as ReportOptionsData : null;
			}

			return result;
		}
	}
}
