namespace CareCredit
{
    using System.Drawing;
    using System.Windows.Forms;
    using CareCreditAPI;

    /// <summary>
    /// Shown when the portal's session timed out during a purchase or refund: Retry opens the
    /// portal again, Cancel leaves the transaction to be confirmed by hand.
    /// </summary>
    public class CareCreditWarning : Form
    {
        public CareCreditWarning(LandingPage landingPage)
        {
            string transaction = landingPage == LandingPage.Refund ? "refund" : "payment";
            var message = new Label
            {
                Text = "The CareCredit session timed out. The " + transaction + " may not have been completed, and should be confirmed in CareCredit before it is tried again.",
                Location = new Point(12, 12),
                Size = new Size(400, 48)
            };
            var retryButton = new Button { Text = "Retry", DialogResult = DialogResult.Retry, Location = new Point(256, 70) };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(337, 70) };
            Controls.AddRange(new Control[] { message, retryButton, cancelButton });
            AcceptButton = retryButton;
            CancelButton = cancelButton;
            ClientSize = new Size(424, 105);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "CareCredit";
        }
    }
}
