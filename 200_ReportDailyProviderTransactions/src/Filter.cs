/*
 * Shows the filter dialog modally, with its view model resolved from a Ninject kernel built just
 * for this call, and hands back the chosen report options only when the dialog was accepted.
 */
using Ninject;

using Report.DailyProviderTransactions.Models;
using Report.DailyProviderTransactions.ViewModels;
using Report.DailyProviderTransactions.Views;

using System.Windows;

namespace Report.DailyProviderTransactions
{
	static public class Filter
	{
		static public bool Launch
		(
			out ReportOptionsData options
		)
		{
			using ( StandardKernel kernel = new StandardKernel( new DailyProviderTransactionsFilterModule() ) )
			{
				FilterViewModel viewModel = kernel.Get<FilterViewModel>();

				FilterView view = new FilterView
				{
					DataContext = viewModel
				};

				var Result = new Window
				{
					SizeToContent = SizeToContent.WidthAndHeight,
					WindowStyle = WindowStyle.SingleBorderWindow,
					ResizeMode = ResizeMode.NoResize,
					WindowStartupLocation = WindowStartupLocation.CenterScreen,
					Content = view,
					Title = Properties.Resources.DailyProviderTransactionsTitle
				}
					.ShowDialog();

				// ShowDialog returns a nullable bool, so a null or false result sets options to
				// null and makes Launch return false.
				bool converted = Result != null && Result.Value ==true;

				options = converted ? viewModel.GetOptionsData() as ReportOptionsData : null;

				return converted;
			}
		}
	}
}
