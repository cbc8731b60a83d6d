/*
 * Code-behind for the main menu user control; it only loads the XAML-defined layout when
 * constructed.
 */
namespace ProviderCreditBalancesManager.Views
{
    using System.Windows.Controls;
    using ProviderCreditBalancesManager.MVVMCore;

    /// <summary>
    /// Interaction logic for MainMenuView.xaml
    /// </summary>
    public partial class MainMenuView : UserControl
    {
        // Constructors
        public MainMenuView()
        {
            InitializeComponent();
        }
    }
}
