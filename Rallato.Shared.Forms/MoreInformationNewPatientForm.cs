using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.Appointment;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// The "More Information" window of an appointment's new patient (one with no patient record yet):
    /// the name, address, phones and e-mail that the appointment holds, read only.
    /// </summary>
    public class MoreInformationNewPatientForm : Form
    {
        private MoreInformationNewPatientForm(NewPatientInfo info)
        {
            Text = "More Information - New Patient";
            ClientSize = new Size(380, 260);
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.None };
            list.Columns.Add(string.Empty, 120);
            list.Columns.Add(string.Empty, 240);
            Add(list, "Name", string.IsNullOrEmpty(info.FName) ? info.LName : info.LName + ", " + info.FName);
            Add(list, "Street", info.Street1);
            Add(list, string.Empty, info.Street2);
            Add(list, "City, State Zip", (info.City + ", " + info.ST + " " + info.Zip).Trim(' ', ','));
            Add(list, "Home phone", info.HPhone);
            Add(list, "Mobile phone", info.MPhone);
            Add(list, "E-mail", info.Email);
            var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(list);
            Controls.Add(close);
            CancelButton = close;
        }

        private static void Add(ListView list, string label, string value)
        {
            list.Items.Add(new ListViewItem(new[] { label, (value ?? string.Empty).Trim() }));
        }

        /// <summary>
        /// Shows the new patient's details until closed and gives the dialog result as a number
        /// (the native modules' call reads it so); nothing without them.
        /// </summary>
        public static int Launch(NewPatientInfo info)
        {
            if (info == null)
                return (int)DialogResult.None;
            using (var form = new MoreInformationNewPatientForm(info))
                return (int)form.ShowDialog();
        }
    }
}
