using System.Windows.Controls;

namespace CalnoVan.View
{
    /// <summary>
    /// Wizard page listing the saved workstation settings (WCONF) to upload to or copy from.
    /// </summary>
    public partial class WorkstationConfigurationPageView : UserControl
    {
        public WorkstationConfigurationPageView()
        {
            InitializeComponent();
            Tag = "Workstation Configuration";
        }
    }
}
