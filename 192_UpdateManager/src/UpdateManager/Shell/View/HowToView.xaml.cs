using System.Windows.Controls;

namespace UpdateManager.Shell.View
{
    /// <summary>
    /// The side bar's "How To" page (HowToViewModel).
    /// </summary>
    public partial class HowToView : UserControl
    {
        public HowToView()
        {
            InitializeComponent();
        }
    }
}
