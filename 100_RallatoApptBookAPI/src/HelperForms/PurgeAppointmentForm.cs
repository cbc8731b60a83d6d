/*
 * Shows a modal dialog where the user picks a relative cutoff (a unit such as years, plus a count)
 * for purging appointments, and returns that choice as a PurgeApptData. Launch builds the form,
 * preloads any earlier choice and reads the date control's values back only when the dialog ends
 * with OK. The OK handler works out the cutoff date from today and asks for confirmation when it
 * lies fewer than 356 days back. A constructor flag rewrites the captions for unscheduled
 * appointments.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.RecurringTasks;

namespace Rallato.ApptBook.API.HelperForms
{
    public partial class PurgeAppointmentForm : Form
    {
        /// <summary>
        /// Not readonly, because the constructor may rewrite its wording.
        /// </summary>
        private string _warningMessage = "You have selected a cutoff date that is less than one year from today! " +
                                "Purging appointments will permanently delete appointments with a date prior to the cut off date." +
                "\r\n\r\nPress 'No' to change the cut off date or 'Yes' to purge appointments.";

        public PurgeAppointmentForm(bool useUnscheduledStrings)
        {
            InitializeComponent();
            if (useUnscheduledStrings)
            {
                Text = "Purge Unscheduled Appointments";
                _datedLable.Text = _datedLable.Text.Replace("Appointment", "Unscheduled Appointment");
                _descriptionLable.Text = _descriptionLable.Text.Replace("appointment", "unscheduled appointment");
                _warningMessage = _warningMessage.Replace("appointment", "unscheduled appointment");
                // Moves the date control to the OK button's X (224 instead of 156), leaving room
                // for the longer label text.
                _relativeDateControl.Location = new Point(_okButton.Location.X, _relativeDateControl.Location.Y);
            }
        }

        /// <summary>
        /// Launches the Purge Appointment Form and set data in form and captures result in PurgeApptData
        /// and returns it.
        /// </summary>
        /// <param name="data"></param>
        /// <returns>Returns the PurgeAppointmentData or NULL if the Purge Appointment Form was cancelled</returns>
        public static PurgeApptData Launch(PurgeApptData data, bool useUnscheduledStrings)
        {
            PurgeApptData purgeApptData = null;
            PurgeAppointmentForm purgeAppointmentForm = new PurgeAppointmentForm(useUnscheduledStrings);
            if (data != null)
                purgeAppointmentForm.ApplyPurgeApptData(data);

            // Cancel or closing the window leaves the result null; only OK reads the control.
            if (purgeAppointmentForm.ShowDialog() == DialogResult.OK)
                purgeApptData = purgeAppointmentForm.GetPurgeApptData();

            return purgeApptData;
        }

        private PurgeApptData GetPurgeApptData()
        {
            PurgeApptData purgeApptData = new PurgeApptData();
            purgeApptData.UnitOffset = _relativeDateControl.RelativeDateOffset;
            purgeApptData.UnitValue = _relativeDateControl.UnitValue;
            return purgeApptData;
        }

        private void ApplyPurgeApptData(PurgeApptData data)
        {
            _relativeDateControl.RelativeDateOffset = data.UnitOffset;
            _relativeDateControl.UnitValue = data.UnitValue;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            var number = _relativeDateControl.UnitValue;
            DateTime from = DateTime.Today;
            DateTime priorDate = RecurrancePatternExtensionHelper.GetOffsetToPriorDate(_relativeDateControl.RelativeDateOffset, _relativeDateControl.UnitValue, from);
            // For example, if the cutoff comes back six months before today, the span is about 182
            // days and the warning is shown; two years gives about 730 days and no warning.
            TimeSpan span = DateTime.Today.Subtract(priorDate);
            if (span.TotalDays < 356)  // Should be 365 but allowed a bit..
            {
                // Answering No returns without setting DialogResult, so the dialog stays open to
                // change the cutoff.
                if (MessageBox.Show(_warningMessage, "Contoso Practice Systems",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
            }
            
            // This makes ShowDialog in Launch return OK.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
