using System;

namespace DrataLin.InformationObjects
{
    /// <summary>
    /// One row of the Patients table as the API hands it out; the date of birth is kept as text.
    /// </summary>
    public class BRATAVEXPatientInfo
    {
        public BRATAVEXPatientInfo() { }

        public BRATAVEXPatientInfo(int patientId, string bridgeId, string nameLast, string nameFirst, string nameMiddle,
            string dateOfBirth, string governmentId, int gender, string streetAddress1, string streetAddress2,
            string city, string state, string postalCode, string phoneHome, string phoneWork, string phoneMobile,
            string email, DateTime dateCreated)
        {
            PatientId = patientId;
            BridgeId = bridgeId;
            NameLast = nameLast;
            NameFirst = nameFirst;
            NameMiddle = nameMiddle;
            DateOfBirth = dateOfBirth;
            GovernmentId = governmentId;
            Gender = gender;
            StreetAddress1 = streetAddress1;
            StreetAddress2 = streetAddress2;
            City = city;
            State = state;
            PostalCode = postalCode;
            PhoneHome = phoneHome;
            PhoneWork = phoneWork;
            PhoneMobile = phoneMobile;
            Email = email;
            DateCreated = dateCreated;
        }

        public int PatientId { get; set; }
        public string BridgeId { get; set; }
        public string NameLast { get; set; }
        public string NameFirst { get; set; }
        public string NameMiddle { get; set; }
        public string DateOfBirth { get; set; }
        public string GovernmentId { get; set; }
        public int Gender { get; set; }
        public string StreetAddress1 { get; set; }
        public string StreetAddress2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string PhoneHome { get; set; }
        public string PhoneWork { get; set; }
        public string PhoneMobile { get; set; }
        public string Email { get; set; }
        public DateTime DateCreated { get; set; }
    }
}
