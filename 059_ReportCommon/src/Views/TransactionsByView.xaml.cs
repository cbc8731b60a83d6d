using System.Windows;
using System.Windows.Controls;

namespace Report.Common.Views
{
    /// <summary>
    /// Represents any TransactionsBy UserControl containing a list of radio buttons corresponding to the Transaction Date field.
    /// </summary>
    public partial class TransactionsByView : UserControl
    {
        /// <summary>
        /// Defaults to vertical; the XAML can bind the radio button panel's layout to this value.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register(nameof(Orientation),
                typeof(Orientation),
                typeof(TransactionsByView),
                new PropertyMetadata(Orientation.Vertical));

        public Orientation Orientation
        {
            get => (Orientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        public TransactionsByView()
        {
            InitializeComponent();
        }
    }
}
