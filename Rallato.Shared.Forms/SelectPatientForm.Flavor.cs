using Rallato.Common;
using Rallato.POAssist;

namespace Rallato.Shared.Forms
{
    public partial class SelectPatientForm
    {
        /// <summary>
        /// What the picker hands back: the patient picked, or (guarantor flavor) that patient's guarantor.
        /// </summary>
        public enum SelectPatientFormFlavor
        {
            FlavorPatient,
            FlavorGuarantor
        }

        /// <summary>
        /// Shows the picker for a module; isCanceled is set when no patient was picked, and patient is then left as it was.
        /// </summary>
        public static void Launch(ref Patient patient, ref bool isCanceled, string userId, SelectPatientFormFlavor flavor, EPelneroModule module)
        {
            Patient picked;
            bool isSelected;
            Launch(out picked, out isSelected, userId);
            isCanceled = !isSelected;
            if (!isSelected)
                return;
            patient = flavor == SelectPatientFormFlavor.FlavorGuarantor ? picked.Guarantor : picked;
        }
    }
}
