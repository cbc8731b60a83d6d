using System;
using System.IO;
using System.Runtime.InteropServices;
using Rallato.Common.Patient;
using Rallato.Shared.Nondb;

namespace Rallato.POAssist
{
    /// <summary>
    /// What the modules' patient toolbars show for the patient: the native utilities' patient status bits
    /// (prescription 1, referral 2, treatment plan 4, questionnaire 8, perio 16, Document Center
    /// attachment 32), the health history items, the patient's alert flag and picture.
    /// </summary>
    public partial class Patient : IPatientToolbarSettings
    {
        [DllImport("RallatoUtils_Dll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int DTXUTIL_GetPatientStatus(int lPatientId);

        /// <summary>The status bits; 0 when the native call fails.</summary>
        public long GetPatientIconsStatus
        {
            get
            {
                try
                {
                    return PatientId == 0 ? 0 : DTXUTIL_GetPatientStatus(PatientId);
                }
                catch (Exception e)
                {
                    Console.WriteLine(" Error:GetPatientIconsStatus" + e.Message);
                    return 0;
                }
            }
        }

        public bool HasRx => (GetPatientIconsStatus & 0x01) != 0;
        public bool HasReferral => (GetPatientIconsStatus & 0x02) != 0;
        public bool HasTreatmentPlan => (GetPatientIconsStatus & 0x04) != 0;
        public bool HasQuestionnaire => (GetPatientIconsStatus & 0x08) != 0;
        public bool HasPerio => (GetPatientIconsStatus & 0x10) != 0;
        public bool HasDocumentCenterAttachments => (GetPatientIconsStatus & 0x20) != 0;

        public EPatientAlert PatientAlert => PatientId == 0 ? EPatientAlert.NoAlert : FamilyRecord.PatientAlert;
        public bool HasPatientAlert => PatientAlert != EPatientAlert.NoAlert;

        /// <summary>True when the patient's picture file (as GetPatientPicture reads it) is there.</summary>
        public bool HasPatientPicture => PatientId != 0 && File.Exists(Path.Combine(RegFuncs.GetDocPath(), "PatPict", PatientId + ".jpg"));
    }
}
