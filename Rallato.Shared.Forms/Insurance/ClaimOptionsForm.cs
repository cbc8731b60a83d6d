using System.Drawing;
using System.Windows.Forms;
using Rallato.PORep.Misc;
using Rallato.Shared.Legacy;

namespace Rallato.Shared.Forms.Insurance
{
    /// <summary>
    /// An insurance carrier's claim options (inscarrier.claimoptions), as the claims read them: the fee
    /// that claims show (bits 4 to 6: 0 the claim format's own, 1 the office fee schedule, 2 the
    /// insurance fee schedule) and, for dental carriers, that the office accepts assignment (bit 12).
    /// The other bits are kept as they come.
    /// </summary>
    public class ClaimOptionsForm : Form
    {
        private const int FeeMask = 0x70;
        private const int AcceptAssignment = 0x1000;
        private static readonly string[] FeeNames = { "Claim format's own fee", "Office fee schedule", "Insurance fee schedule" };
        private readonly RadioButton[] fees = new RadioButton[3];
        private readonly CheckBox checkAssignment = new CheckBox { Name = "checkAssignment", Text = "Accept assignment of benefits", AutoSize = true, Location = new Point(12, 116) };
        private readonly int flags;
        private readonly bool isMedical;

        private ClaimOptionsForm(int flags, bool isMedical, short claimFormat)
        {
            this.flags = flags;
            this.isMedical = isMedical;
            string format = new DefClaimFormatRecord((byte)claimFormat).Description;
            Text = string.IsNullOrEmpty(format) ? "Claim Options" : "Claim Options - " + format;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 184);
            var group = new GroupBox { Text = "Fee on claims", Location = new Point(12, 8), Size = new Size(276, 100) };
            int fee = (flags & FeeMask) / 16;
            for (int i = 0; i < 3; i++)
            {
                fees[i] = new RadioButton { Name = "radioFee" + i, Text = FeeNames[i], AutoSize = true, Location = new Point(12, 20 + 24 * i), Checked = fee == i };
                group.Controls.Add(fees[i]);
            }
            checkAssignment.Checked = (flags & AcceptAssignment) != 0;
            // Medical claims take assignment from the patient's signature on file instead.
            checkAssignment.Visible = !isMedical;
            var ok = new Button { Name = "buttonOk", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(124, 150) };
            var cancel = new Button { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(212, 150) };
            Controls.AddRange(new Control[] { group, checkAssignment, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private int Options
        {
            get
            {
                int options = flags & ~FeeMask;
                for (int i = 0; i < 3; i++)
                    if (fees[i].Checked)
                        options |= i * 16;
                if (!isMedical)
                    options = checkAssignment.Checked ? options | AcceptAssignment : options & ~AcceptAssignment;
                return options;
            }
        }

        /// <summary>
        /// Shows the carrier's options (flavor: an EInsuranceFindFlavor, dental or medical; claimFormat: its
        /// claim format definition) and gives the changed options on OK, the given ones on Cancel.
        /// </summary>
        public static int Launch(int flags, int flavor, short claimFormat)
        {
            EInsuranceFindFlavor kind = (EInsuranceFindFlavor)flavor;
            bool isMedical = kind == EInsuranceFindFlavor.MedicalCarrier || kind == EInsuranceFindFlavor.MedicalCarrierWithEdit
                || kind == EInsuranceFindFlavor.MedicalCarrierPrimary || kind == EInsuranceFindFlavor.MedicalCarrierSecondary;
            using (var form = new ClaimOptionsForm(flags, isMedical, claimFormat))
                return form.ShowDialog() == DialogResult.OK ? form.Options : flags;
        }
    }
}
