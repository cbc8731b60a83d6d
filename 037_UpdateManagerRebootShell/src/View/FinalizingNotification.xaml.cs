/*
 * Toast content with one text line. The message constructor sets DisplayText only after
 * InitializeComponent has created it.
 */
using System.Windows.Controls;
using UserControl = System.Windows.Controls.UserControl;

namespace UpdateManager.Reboot.Shell.View
{
    /// <summary>
    /// Interaction logic for FinalizingNotification.xaml
    /// </summary>
    public partial class FinalizingNotification : UserControl
    {
        public FinalizingNotification()
        {
            InitializeComponent();
        }

        public FinalizingNotification(string message)
        {
            InitializeComponent();
            DisplayText.Text = message;
        }
    }
}
