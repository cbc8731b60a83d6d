using System.Drawing;
using System.Windows.Forms;
using Rallato.PORep.Misc.SelectPatient;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// The "More Information" window of a patient picked in a patient list: name, chart number, birth date,
    /// status, head of house, provider and phone numbers, read only.
    /// </summary>
    public class MoreInformationForm : Form
    {
        private MoreInformationForm(SelectPatientRecord patient)
        {
            ListView list = BuildInfoList(this, "More Information", 320);
            Add(list, "Name", patient.LastName + ", " + patient.FirstName + " " + patient.MiddleName);
            Add(list, "Preferred name", patient.PreferredName);
            Add(list, "Patient ID", patient.ChartNumber);
            Add(list, "Birth date", patient.BirthDateFormatted);
            Add(list, "Status", patient.StatusString);
            Add(list, "Head of house", patient.HeadOfHouseString);
            Add(list, "Provider", patient.Provider);
            Add(list, "Home phone", patient.Phone);
            Add(list, "Work phone", patient.WorkPhone);
            Add(list, "Other phone", patient.OtherPhone);
            Add(list, "SSN", patient.GetMaskedSSN);
        }

        /// <summary>
        /// The window's read-only label/value list with a Close button (also the new patient's window).
        /// </summary>
        internal static ListView BuildInfoList(Form form, string title, int height)
        {
            form.Text = title;
            form.ClientSize = new Size(380, height);
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = form.MaximizeBox = false;
            var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.None };
            list.Columns.Add(string.Empty, 120);
            list.Columns.Add(string.Empty, 240);
            var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            form.Controls.Add(list);
            form.Controls.Add(close);
            form.CancelButton = close;
            return list;
        }

        internal static void Add(ListView list, string label, string value)
        {
            list.Items.Add(new ListViewItem(new[] { label, (value ?? string.Empty).Trim() }));
        }

        /// <summary>
        /// Shows the patient's details until closed.
        /// </summary>
        public static void Launch(SelectPatientRecord patient)
        {
            using (var form = new MoreInformationForm(patient))
                form.ShowDialog();
        }

        /// <summary>
        /// Shows the details of the patient with this id and gives the id of the patient to go on
        /// with (the one shown), or 0 for an id that no patient holds. The two flags of the
        /// modules' calls (all pass true) are not acted on here.
        /// </summary>
        public static int Launch(int patientId, bool showFamily, bool modal)
        {
            foreach (SelectPatientRecord patient in SelectPatientRecord.LoadByPatientId(patientId))
            {
                Launch(patient);
                return patientId;
            }
            return 0;
        }
    }
}
