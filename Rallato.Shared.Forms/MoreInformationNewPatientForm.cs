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
            ListView list = MoreInformationForm.BuildInfoList(this, "More Information - New Patient", 260);
            MoreInformationForm.Add(list, "Name", string.IsNullOrEmpty(info.FName) ? info.LName : info.LName + ", " + info.FName);
            MoreInformationForm.Add(list, "Street", info.Street1);
            MoreInformationForm.Add(list, string.Empty, info.Street2);
            MoreInformationForm.Add(list, "City, State Zip", (info.City + ", " + info.ST + " " + info.Zip).Trim(' ', ','));
            MoreInformationForm.Add(list, "Home phone", info.HPhone);
            MoreInformationForm.Add(list, "Mobile phone", info.MPhone);
            MoreInformationForm.Add(list, "E-mail", info.Email);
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
