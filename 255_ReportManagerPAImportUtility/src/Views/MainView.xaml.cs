using System.Windows.Controls;

namespace ReportManager.PAImportUtility.Views {
	/// <summary>
	/// Shows the main view model's current page (start or progress).
	/// </summary>
	public partial class MainView : UserControl {
		public MainView() {
			InitializeComponent();
		}
	}
}
