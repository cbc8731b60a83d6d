/*
 * Initializes the default claim providers page, labels it through Tag, hands its Windows Forms
 * host to the view model, and then has that view model set the frame.
 */
using System.Windows.Forms;

using Rallato.Common;
using CalnoVan.ViewModel;
namespace CalnoVan.View
{
	/// <summary>
	/// Interaction logic for ClaimProvidersPageView.xaml
	/// </summary>
	public partial class ClaimProvidersPageView
	{
		public ClaimProvidersPageView(EBusinessRuleRegion iCountry)
		{
			// InitializeComponent assigns WfHost, so it must run before the calls below that use
			// it.
			this.InitializeComponent();
			this.Tag = "Default Insurance Claim Providers";
            ((EmbeddedPageViewModelBase)this.DataContext).SetupNativeWindow(this.WfHost);
            ((EmbeddedPageViewModelBase)this.DataContext).SetFrame(2222, 2222, new System.Drawing.Printing.Margins(5, 5, 0, 5));
		}
	}
}
