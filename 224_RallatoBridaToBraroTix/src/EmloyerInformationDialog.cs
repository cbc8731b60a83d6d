using System.Drawing;
using System.Windows.Forms;
using Rallato.CustomControl.ChangeBox;
using Rallato.POAssist;

namespace Rallato.BridaTo.BraroTix
{
    /// <summary>
    /// The employer that the patient submitted online beside the employer on file (as InsuranceInfoDialog
    /// shows the insurance), and whether a patient alert tells the office of the change. Cancel answers Abort.
    /// </summary>
    public class EmloyerInformationDialog : Form
    {
        private readonly CheckBox m_cbCreateAlert = new CheckBox { Name = "m_cbCreateAlert", Text = "Create Patient Alert", AutoSize = true };

        public EmloyerInformationDialog(Employer employer, WebupdateRecord webupdateRec, bool createAlert)
        {
            Text = "Employer Information";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            bool onFile = employer != null && employer.IsValid;
            string[][] rows =
            {
                new[] { "Name", onFile ? employer.Name : null, webupdateRec.EmployerName },
                new[] { "Street", onFile ? employer.Street : null, webupdateRec.EmployerStreet1 },
                new[] { "Street 2", onFile ? employer.Street2 : null, webupdateRec.EmployerStreet2 },
                new[] { "City", onFile ? employer.City : null, webupdateRec.EmployerCity },
                new[] { "State", onFile ? employer.State : null, webupdateRec.EmployerState },
                new[] { "Zip", onFile ? employer.Zip : null, webupdateRec.EmployerZipcode },
                new[] { "Phone", onFile ? employer.Phone : null, webupdateRec.EmployerPhone },
            };
            int y = 8;
            foreach (string[] row in rows)
            {
                var box = new ChangeBox { DescriptionLabel = row[0], SecondaryLabel = row[1], InitialText = row[2], ReadOnly = true, Location = new Point(8, y), Width = 420 };
                Controls.Add(box);
                y += box.Height + 4;
            }
            m_cbCreateAlert.Location = new Point(8, y + 4);
            m_cbCreateAlert.Checked = createAlert;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(270, y + 30) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Abort, Location = new Point(352, y + 30) };
            Controls.AddRange(new Control[] { m_cbCreateAlert, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(436, y + 62);
        }

        public void GetDialogChanges(out bool a_createAlert)
        {
            a_createAlert = m_cbCreateAlert.Checked;
        }
    }
}
