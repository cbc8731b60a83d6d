/*
 * Initializes a setup page, labels it through Tag, then passes the page's Windows Forms host to
 * its view model and has that same view model set the frame size and margins.
 */
using System.Windows.Forms;

using CalnoVan.ViewModel;
namespace CalnoVan.View
{
	/// <summary>
	/// Interaction logic for BillingProviderInfoPageView.xaml
	/// </summary>
	public partial class BillingProviderInfoPageView
	{
		public BillingProviderInfoPageView()
		{
			this.InitializeComponent();
			this.Tag = "Override Billing Provider Info";
            ((EmbeddedPageViewModelBase)this.DataContext).SetupNativeWindow(this.WfHost);

            ((EmbeddedPageViewModelBase)this.DataContext).SetFrame(2223, 2223, new System.Drawing.Printing.Margins(5, 5, 0, 5));
		}
	}
}
