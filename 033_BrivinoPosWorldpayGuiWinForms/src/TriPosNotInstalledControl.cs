/*
 * Shows a dark-red notice that triPOS must be installed, above a help label; the constructor
 * replaces the designer's placeholder text with a message built from BrivinoProductFactory's
 * application name, support name and support phone number.
 */
using System.Windows.Forms;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Worldpay.Gui.WinForms
{
	public partial class TriPosNotInstalledControl : UserControl
	{
		public TriPosNotInstalledControl()
		{
			InitializeComponent();
			textTriPosNotInstalledMessage.Text = "Worldpay software(triPOS) provided by the " + BrivinoProductFactory.ApplicationName
				+ " Support team must be installed in order to save your Worldpay account credentials and set up devices" +
				" on this PC. To set up the triPOS software on your system, please contact " + BrivinoProductFactory.SupportName + " at " +
				BrivinoProductFactory.SupportPhoneNumber + ".";
		}
	}
}
