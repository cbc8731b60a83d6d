using System.Windows.Controls;
using System.Windows.Markup;

namespace UpdateManager.Shell.Controls
{
    /// <summary>
    /// Interaction logic for Spinner.xaml
    /// </summary>
    public partial class Spinner : UserControl
    {
        /// <summary>
        /// Only loads the XAML layout; the control has no logic of its own.
        /// </summary>
        public Spinner()
        {
            this.InitializeComponent();
        }
    }
}
