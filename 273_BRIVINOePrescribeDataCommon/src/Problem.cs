/*
 * Holds one problem record: its local and ePrescribe ids, patient and user references, onset,
 * type, description, ICD-9 and ICD-10 codes, an active flag, modification, upload and download
 * timestamps, and the source system. It has no behavior of its own.
 */
namespace BRIVINO.ePrescribe.Data.Common
{
    #region NameSpaces Directive

    using System;

    #endregion NameSpaces Directive
	
	public class Problem {

        #region Field Region

        public string ProblemId;

        public Guid ePrescribeId;

        public string PatientID { get; set; }

        public string PatientDB { get; set; }

        public string LocalUserID { get; set; }

        public string LocalUserDB { get; set; }

        public DateTime Onset;

        public string Type;

        public string Description;

        public string ICD9;

        public string ICD10;

        public bool Active;

        public DateTime LastModified;

        public DateTime LastUpload;

        public DateTime LastDownload;

        public SourceSystem SourceSystem;

        #endregion Field Region


	} // end class Problem
}
