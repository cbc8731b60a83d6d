using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Questionnaire
{
    /// <summary>
    /// Asks how a person who answered as a new patient is to be filed: as a new patient in the
    /// family of the guarantor that was picked, or as a new family of its own. OK gives the choice in
    /// Type; Cancel leaves the caller to search again.
    /// </summary>
    public class NewPatientForm : Form
    {
        private readonly RadioButton _newPatient = new RadioButton { Text = "Add a new patient to the selected family", AutoSize = true, Checked = true, Location = new Point(16, 16) };
        private readonly RadioButton _newFamily = new RadioButton { Text = "Create a new family with this patient as the head of house", AutoSize = true, Location = new Point(16, 44) };

        public NewPatientForm()
        {
            Text = "New Patient";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(420, 120);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(232, 82) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(320, 82) };
            Controls.AddRange(new Control[] { _newPatient, _newFamily, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public ENewPatientType Type
        {
            get { return _newFamily.Checked ? ENewPatientType.CreateNewFamily : ENewPatientType.NewPatient; }
        }
    }
}
