using System.Windows.Forms;
using Rallato.POAssist;

namespace Rallato.Shared.Forms
{
    public partial class SelectPatientForm
    {
        /// <summary>
        /// Shows the picker over the owner; on a pick, patientNum is the patient's id and patName its
        /// "Last, First M." name; cancelled, both stay as they were.
        /// </summary>
        public static void LaunchSimpleDlg(IWin32Window owner, ref ulong patientNum, ref string patName)
        {
            Patient patient;
            bool isSelected;
            Launch(out patient, out isSelected, null);
            if (!isSelected)
                return;
            patientNum = (ulong)patient.PatientId;
            patName = patient.Name_LFM;
        }
    }
}
