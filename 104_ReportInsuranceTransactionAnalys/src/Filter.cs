using System.Windows;
using Ninject;
using Report.InsuranceTransactionAnalysis.Models;
using Report.InsuranceTransactionAnalysis.ViewModels;
using Report.InsuranceTransactionAnalysis.Views;
using Window = System.Windows.Window;

namespace Report.InsuranceTransactionAnalysis;

/// <summary>
/// Displays a standard window with the report options filter control and then after user input returns 
/// the options data to the calling program.
/// </summary>
public static class Filter
{
	/// <summary>
	/// Launches the report option filter
	/// </summary>
	/// <param name="options">The options data set by the report option filter</param>
	/// <returns>True if the user sets the report options.  False if the user cancels.</returns>
	public static bool Launch(out ReportOptionsData? options)
	{
		// Cleared first so a cancelled or closed dialog always hands back null options.
		options = null;
		// Disposing the kernel at the end of the method releases the bindings the module made,
		// including the shared connection constant.
		using var kernel = new StandardKernel(new InsuranceTransactionAnalysisFilterModule());
		var viewModel = kernel.Get<FilterViewModel>();
		var view = new FilterView { DataContext = viewModel };
		// ShowDialog blocks until the window closes and yields a nullable bool, so this holds the
		// dialog result rather than the window.
		var window = new Window
		{
			SizeToContent = SizeToContent.WidthAndHeight,
			WindowStyle = WindowStyle.SingleBorderWindow,
			ResizeMode = ResizeMode.NoResize,
			WindowStartupLocation = WindowStartupLocation.CenterScreen,
			Content = view,
			Title = Properties.Resources.Title
		}.ShowDialog();

		// A null result (window closed without a result being set) counts as a cancel, the same as
		// false.
		if (window is true)
		{
			// The as cast yields null if the view model returns another type, so a true return can
			// still carry null options.
			options = viewModel.GetOptionsData() as ReportOptionsData;
		}

		return window is true;
	}
}
