using System.Windows.Forms;

namespace Rallato.Controls.HeadOfHouseChange
{
    /// <summary>
    /// The warning shown when the head of household changes while the former one keeps payment
    /// agreements or saved cards.
    /// </summary>
    public class HeadOfHouseChangeWarningDlg : Form, IShowHeadOfHouseChangeView
    {
        private readonly Label labelWarning = new Label { Left = 12, Top = 12, Width = 396, Height = 90 };

        public HeadOfHouseChangeWarningDlg()
        {
            Text = "Head of Household Change";
            ClientSize = new System.Drawing.Size(420, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            var buttonOk = new Button { Text = "OK", Left = 333, Top = 106, DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { labelWarning, buttonOk });
            AcceptButton = buttonOk;
        }

        public void ShowWarning(string oldGuarantorName, string newGuarantorName, int paymentAgreementCount, int savedCardCount)
        {
            labelWarning.Text = oldGuarantorName + " is no longer the head of household. " + paymentAgreementCount + " payment agreement(s) and "
                + savedCardCount + " saved card(s) stay with " + oldGuarantorName + " and are not moved to " + newGuarantorName
                + ". Review them in the Payment Agreement Manager and the Credit Card Manager.";
            ShowDialog();
        }
    }
}
