/*
 * Holds one allergy entry with its dates, medication codes, reaction text, user ids and sync
 * fields; LocalCCR.GetAllergyList fills it from a CCR alert entry.
 */
using System;

namespace BRIVINO.ePrescribe.Data.Common
{
    public class Allergy
    {
        public string AllergyId { get; set; }

        public Guid ePrescribeId { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public string Type { get; set; }

        public string MedicationName { get; set; }

        public string ClassName { get; set; }

        public string MedicationSnomed { get; set; }

        public string MedicationRxNormCode { get; set; }

        public string MedicationICD9 { get; set; }

        public string MedicationICD10 { get; set; }

        public string MedicationParId { get; set; }

        public string MedicationParClassId { get; set; }

        /// <summary>
        /// LocalCCR fills this with every reaction description of the entry joined by "~", and
        /// leaves it null when the entry has no reactions.
        /// </summary>
        public string Reaction { get; set; }

        public Guid CreatedUserGuid { get; set; }

        public Guid UpdatedUserGuid { get; set; }

        public int LocalPatientId1;

        public int LocalPatientId2;

        public bool Active { get; set; }

        public DateTime LastModified { get; set; }

        public DateTime LastUpload { get; set; }

        public DateTime LastDownload { get; set; }

        public SourceSystem SourceSystem { get; set; }
    }
}
