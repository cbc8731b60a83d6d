using Rallato.POAssist;

namespace Rallato.Shared.Forms
{
    public partial class SelectPatientForm
    {
        /// <summary>
        /// Shows the picker and gives the picked patient's id, or 0 when cancelled. parentHandle is the
        /// owner window's handle (0 for none), as 242's family edit passes it.
        /// </summary>
        public static int Launch(int parentHandle)
        {
            Patient patient;
            bool isSelected;
            Launch(out patient, out isSelected, null);
            return isSelected ? patient.PatientId : 0;
        }
    }
}
