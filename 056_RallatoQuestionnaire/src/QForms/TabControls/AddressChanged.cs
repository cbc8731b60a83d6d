using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Questionnaire.QForms.TabControls
{
    /// <summary>
    /// Asked when a subscriber's address changes and a family member shares it: change the shared address
    /// (every member living there) or give the subscriber an address of its own (AddAsNewAddress).
    /// </summary>
    public class AddressChanged : Form
    {
        private readonly RadioButton sharedAddress = new RadioButton { Text = "Change the address for every family member living there", Checked = true };
        private readonly RadioButton newAddress = new RadioButton { Text = "Add it as a new address for this person only" };

        public AddressChanged()
        {
            Text = "Address Changed";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 130);
            var prompt = new Label { Text = "Other family members have the same address.", AutoSize = true, Location = new Point(12, 10) };
            sharedAddress.SetBounds(12, 34, 356, 22);
            newAddress.SetBounds(12, 60, 356, 22);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(212, 96, 75, 25);
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(293, 96, 75, 25);
            Controls.AddRange(new Control[] { prompt, sharedAddress, newAddress, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>True when the changed address is to be the person's own new address.</summary>
        public bool AddAsNewAddress => newAddress.Checked;
    }
}
