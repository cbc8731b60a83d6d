/*
 * Holds one clinical-note row as read from the database. It carries the note, the patient and the
 * provider fields, and each property is tagged with the result column it is matched against. The
 * two static methods build no SQL and run nothing. They only return query text kept in the project
 * resources: one for the general note list and one variant for additional providers.
 */
using System;

using Rallato.Persist;
using SignatureManager.Entities.Properties;

namespace SignatureManager.Entities
{
    public class ClinicalNoteInfo : Persistent
    {
        /// <summary>
        /// Returns the resource string unchanged, so any change to this query is made in the
        /// resource, not here.
        /// </summary>
        public static string SelectClinicalNoteInfoQuery()
        {
            return Resources.GetClinicalNoteInfo;
        }

        /// <summary>
        /// Same pattern for the additional-provider variant; its result columns are matched against
        /// the same mapping names below.
        /// </summary>
        public static string SelectClinicalNoteInfoForAdditionalProviderQuery()
        {
            return Resources.GetClinicalNoteInfoForAdditionalProvider;
        }

        // clinical note record info from DB
        [ColumnMapping("cnotesid")]
        public int ClinicalNoteId { get; set; }

        [ColumnMapping("patid")]
        public int PatientId { get; set; }

        [ColumnMapping("title")]
        public string PatientTitle { get; set; }

        [ColumnMapping("lastname")]
        public string PatientLastName { get; set; }

        [ColumnMapping("firstname")]
        public string PatientFirstName { get; set; }

        [ColumnMapping("mi")]
        public string PatientMI { get; set; }

        [ColumnMapping("prefname")]
        public string PatientPreferredName { get; set; }

        [ColumnMapping("ispatientinactive")]
        public bool PatientIsInactive { get; set; }

        /// <summary>
        /// The provider key is a string column (rscid), unlike the integer note and patient ids.
        /// </summary>
        [ColumnMapping("rscid")]
        public string ProviderId { get; set; }

        [ColumnMapping("provlastname")]
        public string ProviderLastName { get; set; }

        [ColumnMapping("provfirstname")]
        public string ProviderFirstName { get; set; }

        [ColumnMapping("provMI")]
        public string ProviderMI { get; set; }

        [ColumnMapping("provtitle")] 
        public string ProviderTitle { get; set; }

        [ColumnMapping("provisinactive")] 
        public bool ProviderIsInactive { get; set; }

        /// <summary>
        /// Mapped as non-nullable DateTime, as is AppointmentDate below.
        /// </summary>
        [ColumnMapping("entrydatetime")]
        public DateTime ClinicalNoteEntryDateTime { get; set; }

        [ColumnMapping("signatureid")]
        public int SignatureId { get; set; }

        [ColumnMapping("notetext")]
        public string NoteText { get; set; }

        [ColumnMapping("apptdate")]
        public DateTime AppointmentDate { get; set; }
    }
}
