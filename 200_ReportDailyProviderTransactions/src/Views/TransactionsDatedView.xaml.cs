using System.Windows.Controls;

namespace Report.DailyProviderTransactions.Views
{
	/// <summary>
	///  Interaction logic for TransactionsDatedView.xaml
	/// </summary>
	public partial class TransactionsDatedView : UserControl
	{
		/// <summary>
		/// Date choice: today, up to 90 days ago, or a manual date.
		/// </summary>
		public TransactionsDatedView()
		{
			InitializeComponent();
		}

	}
}
