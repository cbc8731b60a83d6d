/*
 * A month-end dialog: Bind sets the DataContext so the XAML bindings resolve against the view
 * model, and Display then shows the window modally and returns its dialog result.
 */
using System.Windows;
using System.Windows.Controls;
using Rallato.Common.Forms;
using Rallato.RTask.Engine.ViewModels;

namespace Rallato.RTask.Engine.Forms
{
    /// <summary>
    /// Interaction logic for CloseMonthWindow.xaml
    /// </summary>
    public partial class CloseMonthWindow : Window, IViewWpf<IMonthEndVM>, ICloseableView
    {
        public CloseMonthWindow()
        {
            InitializeComponent();

            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        public void Bind(IMonthEndVM vm)
        {
            this.DataContext = vm;
        }

        public bool? Display()
        {
            return ShowDialog();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window opened by ShowDialog closes it, so Display returns
            // false.
            DialogResult = false;
        }
    }
}
