using System.Windows;
using System.Windows.Controls;
using Report.DailyProviderTransactions.Models;

namespace Report.DailyProviderTransactions.Views
{
	/// <summary>
	///  Interaction logic for FilterView.xaml
	/// </summary>
	public partial class FilterView
	{
		/// <summary>
		/// Combines the options, date basis, provider and billing type selectors into one dialog.
		/// </summary>
		public FilterView()
		{
			InitializeComponent();
		}
	}
}
