/*
 * Initializes the practice defaults page, gives its Windows Forms host to the view model, then
 * sets its frame; both casts refer to the same DataContext object.
 */
using System.Windows.Forms;
using CalnoVan.ViewModel;

namespace CalnoVan.View
{
	/// <summary>
	/// Interaction logic for PracticeDefaultsPageView.xaml
	/// </summary>
	public partial class PracticeDefaultsPageView
	{
		public PracticeDefaultsPageView()
		{
			this.InitializeComponent();
			this.Tag = "Practice Defaults";
            ((PracticeDefaultsViewModel)this.DataContext).SetupNativeWindow(this.WfHost);
            ((EmbeddedPageViewModelBase)this.DataContext).SetFrame(0, 605, new System.Drawing.Printing.Margins(0, 5, 0, 5));
		}
	}
}
