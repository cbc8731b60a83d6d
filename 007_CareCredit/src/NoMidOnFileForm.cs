namespace CareCredit
{
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Shown instead of the portal while the practice has no CareCredit merchant ID: how to enroll.
    /// </summary>
    public class NoMidOnFileForm : Form
    {
        public NoMidOnFileForm()
        {
            var message = new Label
            {
                Text = "No CareCredit Merchant ID Number is on file. Enter it in the CareCredit Practice Setup, or become a CareCredit provider:",
                Location = new Point(12, 12),
                Size = new Size(440, 32)
            };
            var callLabel = new Label { Text = CareCreditHelper.CallLabelText, Location = new Point(12, 52), AutoSize = true };
            var websiteLink = new LinkLabel { Text = CareCreditHelper.CareCreditWebsite, Location = new Point(190, 52), AutoSize = true };
            websiteLink.LinkClicked += (sender, e) => Process.Start(CareCreditHelper.CareCreditWebsite);
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(377, 80) };
            Controls.AddRange(new Control[] { message, callLabel, websiteLink, okButton });
            AcceptButton = okButton;
            CancelButton = okButton;
            ClientSize = new Size(464, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "CareCredit";
        }
    }
}
