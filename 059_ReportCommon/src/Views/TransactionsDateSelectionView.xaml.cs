/*
 * Code-behind that only loads the XAML-defined date selection content and adds no logic of its
 * own.
 */
using System.Windows.Controls;

namespace Report.Common.Views
{
    /// <summary>
    /// Interaction logic for TransactionsDateSelectionView.xaml
    /// </summary>
    public partial class TransactionsDateSelectionView : UserControl
    {
        public TransactionsDateSelectionView()
        {
            this.InitializeComponent();
        }
    }
}
