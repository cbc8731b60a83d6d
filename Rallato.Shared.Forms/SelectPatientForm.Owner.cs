using System.Windows.Forms;
using Rallato.Common;
using Rallato.POAssist;

namespace Rallato.Shared.Forms
{
    public partial class SelectPatientForm
    {
        /// <summary>
        /// Shows the picker over a module's dialog; isSelected tells whether a patient was picked, and
        /// patient then holds the one picked (left as it was otherwise): SelectExist on a pick, Abandon on a cancel.
        /// A patient object given is selected in place, so that the module's views that share it follow.
        /// </summary>
        public static ReturnValueEnum Launch(IWin32Window owner, ref Patient patient, ref bool isSelected, string userId, EPelneroModule module)
        {
            Patient picked;
            Launch(out picked, out isSelected, userId);
            if (!isSelected)
                return ReturnValueEnum.Abandon;
            if (patient == null)
                patient = picked;
            else
                patient.Select(picked.PatientId);
            return ReturnValueEnum.SelectExist;
        }
    }
}
