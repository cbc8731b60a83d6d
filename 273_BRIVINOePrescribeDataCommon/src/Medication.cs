/*
 * Holds one medication record: paired local ids for site, patient, provider and user, prescription
 * dates, drug and dispensing details, and modification, upload and download timestamps. The two
 * setters turn a text code into an enum by finding its position in a private string array, so each
 * array's order must match the integer values of MedicationStatus and TransmissionStatus.
 */
namespace BRIVINO.ePrescribe.Data.Common
{
    #region Using Directives
    using System;
    #endregion

    public class Medication
    {

        /// <summary>
        /// Position in this array is the TransmissionStatus value, so "H" maps to 0 and "U" to 5.
        /// </summary>
        private string[] TransmissionMethodString = new string[] {"H","P","S","R","D","U"};

        /// <summary>
        /// Position is the MedicationStatus value, so "Discontinued" gives 4 and "Completed" gives
        /// 7. The empty entries keep positions 3, 6 and 8 in place.
        /// </summary>
        private string[] MedicationStatusString = new string[] { "New", "Pending Approval", "Rejected", "", "Discontinued", "Entered In Error", "", "Completed", "" };

        #region {%region Properties%}

        public string LocalMedicationId;

        public string LocalSiteId1 { get; set; }
        
        public string LocalSiteId2 { get; set; }

        public string LocalPatientId1;

        public string LocalPatientId2;
        
        public string LocalProviderId1;

        public string LocalProviderId2;

        public string LocalUserId1;

        public string LocalUserId2;

        public Guid ePrescribeId;

        public Guid PrescribedUserGuid;
        
        public DateTime PrescriptionDate;

        public DateTime EndDate;

        public DateTime ExpirationDate;

        public MedicationStatus Status;

        public string MedicationName;

        public string NdcCode;

        public string MedispanParId;

        public TransmissionStatus TransmissionStatus;
        
        public string IDC9Code;

        public string Strength;
        
        public string StringthUOM;
        
        public string MedicationForm;
        
        public string Route;
        
        public string SigText;
        
        public string Refills;
        
        public string Quantity;
        
        public string QuantityUOM;

        public int DaysOfSupply;
        
        public string PharmacyComments;
        
        public bool DAW;
        
        public string PharmacyName;
        
        public DateTime LastModified;

        public DateTime LastUpload;
        
        public DateTime LastDownload;

        public SourceSystem SourceSystem;

        #endregion // {%endregion Properties%}

        /// <summary>
        /// Array.IndexOf compares case-sensitively and returns the first match, so "" selects 3.
        /// Null or unknown text leaves Status unchanged.
        /// </summary>
        public void SetMedicationStatus(string xmlValue)
        {
            int pos = Array.IndexOf(MedicationStatusString, xmlValue);
            if (pos > -1)
            {
                this.Status = (MedicationStatus)pos;
            }

        }

        /// <summary>
        /// Uses the same lookup against the letter codes, so a null, unknown or differently cased
        /// code leaves TransmissionStatus unchanged.
        /// </summary>
        public void SetTransmissionStatus(string xmlValue)
        {
            int pos = Array.IndexOf(this.TransmissionMethodString, xmlValue);
            if (pos > -1)
            {
                this.TransmissionStatus = (TransmissionStatus)pos;
            }
        }

    } // end class Medication
}
