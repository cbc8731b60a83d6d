using System.Windows.Controls;

namespace CalnoVan.View
{
	/// <summary>
	/// Interaction logic for PreviewPage.xaml
	/// </summary>
	public partial class PreviewPage
	{
		public PreviewPage()
		{
			this.InitializeComponent();
			// The Tag string serves as this wizard page's title.
			this.Tag = "Final Review";
		}
	}
}
