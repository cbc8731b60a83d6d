using System;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.POAssist;

namespace Rallato.Shared.Forms
{
    public partial class SelectPatientForm
    {
        /// <summary>
        /// The picker for filing a new patient's submission (a questionnaire answered before the
        /// person was a patient, with an appointment on apptDate): a patient picked is the existing
        /// patient to file it under (SelectExist, saved set); cancelled, the user is asked whether a
        /// new patient is to be created from it (CreateNew) or not (Abandon).
        /// </summary>
        public static ReturnValueEnum Launch(IWin32Window owner, ref Patient patient, ref bool saved, string userId, EPelneroModule module, DateTime apptDate, SelectPatientFormFlavor flavor)
        {
            Patient picked;
            bool isSelected;
            Launch(out picked, out isSelected, userId);
            if (isSelected)
            {
                patient = flavor == SelectPatientFormFlavor.FlavorGuarantor ? picked.Guarantor : picked;
                saved = true;
                return ReturnValueEnum.SelectExist;
            }
            string when = apptDate > DateTime.MinValue ? " (appointment " + apptDate.ToShortDateString() + ")" : string.Empty;
            DialogResult answer = MessageBox.Show(owner, "No existing patient was chosen for " + patient.Name_LFM + when + ".\nCreate a new patient?",
                "Select Patient", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            return answer == DialogResult.Yes ? ReturnValueEnum.CreateNew : ReturnValueEnum.Abandon;
        }
    }
}
