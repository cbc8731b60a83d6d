using Rallato.POAssist;

namespace Rallato.Shared.Forms
{
    public partial class SelectPatientForm
    {
        /// <summary>
        /// How the picker was closed, as the modules and the interop wrapper read it. This picker
        /// gives Ok on a pick and Abandon on a cancel; the others belong to the new-patient, change
        /// and commit paths of the callers.
        /// </summary>
        public enum ReturnValueEnum
        {
            Abandon,
            Ok,
            ChangePat,
            SelectExist,
            CreateNew,
            AddNewPatient,
            SelectCommitFunctionAborted
        }

        /// <summary>
        /// Shows the picker; on a pick, patient is the one picked (its guarantor for the guarantor
        /// flavor) and isGuarantor tells whether that patient is a guarantor. Cancelled, patient
        /// stays as it was, isGuarantor is false and Abandon comes back.
        /// </summary>
        public static ReturnValueEnum Launch(ref Patient patient, ref bool isGuarantor, string userId, SelectPatientFormFlavor flavor)
        {
            Patient picked;
            bool isSelected;
            Launch(out picked, out isSelected, userId);
            isGuarantor = false;
            if (!isSelected)
                return ReturnValueEnum.Abandon;
            patient = flavor == SelectPatientFormFlavor.FlavorGuarantor ? picked.Guarantor : picked;
            isGuarantor = patient.IsGuarantor;
            return ReturnValueEnum.Ok;
        }
    }
}
