using System.Windows.Controls;

namespace Report.DailyProviderTransactions.Views
{
	/// <summary>
	///  Interaction logic for TransactionsByView.xaml
	/// </summary>
	public partial class TransactionsByView : UserControl
	{
		/// <summary>
		/// Chooses whether transactions are matched by entry date or procedure date.
		/// </summary>
		public TransactionsByView()
		{
			InitializeComponent();
		}

	}
}
