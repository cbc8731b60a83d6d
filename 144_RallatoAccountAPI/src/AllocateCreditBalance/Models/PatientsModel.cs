/*
 * Builds the data for a family patient picker from one patient id, all inside the constructor. It
 * loads that patient's family, copies the active members into a document-attachment list, and
 * builds display strings. The first two strings are fixed headers, followed by one entry per
 * active member in member order. SelectedPatientIndex is set to the given patient's position in
 * that array, offset by two. If the patient is not an active member, the index keeps its default
 * of zero.
 */
using Rallato.Common.Documents;
using Rallato.POAssist;
using System;
using System.Collections.Generic;

namespace Rallato.AccountAPI.AllocateCreditBalance.Models
{
    public class PatientsModel : IPatientsModel
    {
        public PatientsModel(int patid)
        {
            LoadPatients(patid);
        }

        #region IPatientsModel Members

        public Rallato.POAssist.Patient Family { get; set; }
        public List<IDocumentAttachmentEntity> DocumentFamily { get; set; }
        public string[] PatientDisplayStrings { get; set; }
        public int SelectedPatientIndex { get; set; }

        private void LoadPatients(int patId)
        {
            this.Family = new Rallato.POAssist.Patient(patId);
            this.DocumentFamily = new List<IDocumentAttachmentEntity>();
            this.DocumentFamily.AddRange(Family.ActiveFamilyMembers);
            this.PatientDisplayStrings = GetPatientDisplayStrings(Family, patId);
        }

        private string[] GetPatientDisplayStrings(Rallato.POAssist.Patient family, int patid)
        {
            int counter = 0;
            // Two extra slots hold the fixed headers, so three active members give an array of
            // five, with members at positions 2 to 4.
            var displayStrings = new string[family.ActiveFamilyMembers.Length + 2];
            displayStrings[counter++] = "Family Members";
            displayStrings[counter++] = "Family Account";

            for (int i = 0; i < family.ActiveFamilyMembers.Length; i++)
            {
                displayStrings[counter++] = GetPatientDisplay(family.ActiveFamilyMembers[i]);
                if (family.ActiveFamilyMembers[i].PatientId == patid)
                {
                    // The offset matches the two headers: the member at i = 1 becomes combo index
                    // 3. Presenters map an index back to ActiveFamilyMembers[index - 2].
                    SelectedPatientIndex = i + 2;
                }
            }

            return displayStrings;
        }

        private string GetPatientDisplay(Patient patient)
        {
            string isGuarstring = patient.IsGuarantor ? "* " : "";
            string isPatientInactive = patient.PatientStatus == Rallato.Common.Patient.EPatientStatus.Inactive ? "<A> " : "";
            string preferredName = patient.PreferredName.Trim().Length > 0 ? "(" + patient.PreferredName.Trim() + ")" : "";
            string chartNum = patient.ChartNum.Trim().Length > 0 ? " [" + patient.ChartNum + "]" : "";

            // An inactive guarantor with preferred name P and chart number C renders as "<A> Last,
            // First Middle * (P) [C]". An empty middle name leaves two spaces, and the chart
            // number is inserted untrimmed.
            string patientDisplayString = isPatientInactive + patient.LastName + ", " + patient.FirstName + " " + patient.MiddleName + " " + isGuarstring + preferredName + chartNum;
            return patientDisplayString;
        }

        #endregion
    }
}
