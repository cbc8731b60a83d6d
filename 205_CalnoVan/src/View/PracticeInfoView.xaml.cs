/*
 * Takes a practice information control from the view model, sets its edit button X position, and
 * adds it to the hosted Windows Forms panel.
 */
using System.Windows.Forms;
using CalnoVan.ViewModel;
using Rallato.Office.API;

namespace CalnoVan.View
{
	/// <summary>
	/// Interaction logic for PracticeInfoView.xaml
	/// </summary>
	public partial class PracticeInfoView
	{
		public PracticeInfoView()
		{
			this.InitializeComponent();
			this.Tag = "Practice Information Setup";
			PracticeInfoViewModel viewModel = (PracticeInfoViewModel)this.DataContext;
			PracticeInformationControl c = viewModel.GetControl();
			c.XLocationForEditButton = 510;
			(this.WfHost.Child as Panel).Controls.Add(c);
		}
	}
}
