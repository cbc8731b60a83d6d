/*
 * Checks a patient's fields against length and format rules, keeping a ValidationResult for each
 * field plus an overall PatientResult. All checks run in the constructor in a fixed order. Each
 * failure is appended through AddInvalid, so PatientResult's message lists every failing field in
 * that order, one per line.
 */
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.Data.Allscripts
{
    public class PatientValidator
    {
        public ValidationResult LastNameResult;
        public ValidationResult FirstNameResult;
        public ValidationResult MiddleNameResult;
        public ValidationResult DobResult;
        public ValidationResult SsnResult;
        public ValidationResult MrnResult;
        public ValidationResult Address1Result;
        public ValidationResult Address2Result;
        public ValidationResult CityResult;
        public ValidationResult StateResult;
        public ValidationResult ZipResult;
        public ValidationResult PhoneResult;
        public ValidationResult GenderResult;
        public ValidationResult PatientResult;

        private Patient patient;
        private bool anyInvalid;
        private string patientInvalidMessage;

        /// <summary>
        /// The patient must not be null, since every check reads its members. Example: an empty
        /// last name and zip "123" leave PatientResult invalid, with "The last name is required."
        /// and "The zip code must be at least 5 characters." joined by a newline.
        /// </summary>
        public PatientValidator(Patient tempPatient)
        {
            patient = tempPatient;
            anyInvalid = false;
            
            ValidateLastName();
            ValidateFirstName();
            ValidateMiddleName();
            ValidateDob();
            ValidateSsn();
            ValidateMrn();
            ValidateAddress1();
            ValidateAddress2();
            ValidateCity();
            ValidateState();
            ValidateZip();
            ValidatePhone();
            ValidateGender();

            if (!anyInvalid)
            {
                PatientResult = new ValidationResult(true, "Patient is valid");
            }
            else
            {
                PatientResult = new ValidationResult(false, patientInvalidMessage);
            }
        }
        
        private void ValidateLastName()
        {
            LastNameResult = ItemValidator.ValidateMinMaxLength("last name", patient.LastName, 1, 35);
            if (!LastNameResult.IsValid)
            {
                AddInvalid(LastNameResult.Message);
            }
        }

        private void ValidateFirstName()
        {
            FirstNameResult = ItemValidator.ValidateMinMaxLength("first name", patient.FirstName, 1, 35);
            if (!FirstNameResult.IsValid)
            {
                AddInvalid(FirstNameResult.Message);
            }
        }

        private void ValidateMiddleName()
        {
            // A zero minimum makes this field optional: null or blank passes, and only the maximum
            // of 35 characters applies; MRN, address, city, state and phone below work the same
            // way.
            MiddleNameResult= ItemValidator.ValidateMinMaxLength("middle name", patient.MiddleName, 0, 35);
            if (!MiddleNameResult.IsValid)
            {
                AddInvalid(MiddleNameResult.Message);
            }
        }

        private void ValidateDob()
        {
            // Fails only when the date of birth is DateTime.MinValue.
            DobResult = ItemValidator.ValidateDate("date of birth", patient.DOB);
            if (!DobResult.IsValid)
            {
                AddInvalid(DobResult.Message);
            }
        }

        private void ValidateSsn()
        {
            // An SSN is optional, but when present it must be three digits, two digits and four
            // digits separated by hyphens and is not trimmed first; e.g. 123-45-6789 passes and
            // 123456789 fails.
            const string SocialSecurityNumberRegEx = @"^\d{3}-\d{2}-\d{4}$";
          
            if (string.IsNullOrWhiteSpace(patient.SSN))
            {
                SsnResult= new ValidationResult(true, "The social security number is not required");
            }
            else
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(patient.SSN, SocialSecurityNumberRegEx))
                {
                    SsnResult = new ValidationResult(false, "The social security number is not valid");
                }
                else
                {
                    SsnResult = new ValidationResult(true, "The social security number is valid");
                }
            }
            
            if (!SsnResult.IsValid)
            {
                AddInvalid(SsnResult.Message);
            }
        }

        private void ValidateMrn()
        {
            MrnResult = ItemValidator.ValidateMinMaxLength("mrn", patient.MRN, 0, 25);
            if (!MrnResult.IsValid)
            {
                AddInvalid(MrnResult.Message);
            }
        }

        private void ValidateAddress1()
        {
            Address1Result = ItemValidator.ValidateMinMaxLength("address", patient.Address1, 0, 35);
            if (!Address1Result.IsValid)
            {
                AddInvalid(Address1Result.Message);
            }
        }

        private void ValidateAddress2()
        {
            Address2Result = ItemValidator.ValidateMinMaxLength("second address line", patient.Address2, 0, 35);
            if (!Address2Result.IsValid)
            {
                AddInvalid(Address2Result.Message);
            }
        }

        private void ValidateCity()
        {
            CityResult = ItemValidator.ValidateMinMaxLength("city", patient.City, 0, 25);
            if (!CityResult.IsValid)
            {
                AddInvalid(CityResult.Message);
            }
        }

        private void ValidateState()
        {
            // Up to two characters after trimming, so a two-letter code such as TX passes and a
            // longer name fails.
            StateResult = ItemValidator.ValidateMinMaxLength("state", patient.State, 0, 2);
            if (!StateResult.IsValid)
            {
                AddInvalid(StateResult.Message);
            }
        }

        private void ValidateZip()
        {
            // Zip is the only address field that is required: 5 to 10 characters after trimming,
            // which allows forms such as 12345 and 12345-6789.
            ZipResult = ItemValidator.ValidateMinMaxLength("zip code", patient.Zip, 5, 10);
            if (!ZipResult.IsValid)
            {
                AddInvalid(ZipResult.Message);
            }
        }

        private void ValidatePhone()
        {
            // Phone may be at most 10 characters, so a punctuated form such as 555-123-4567, which
            // is 12 characters, fails.
            PhoneResult = ItemValidator.ValidateMinMaxLength("phone number", patient.Phone, 0, 10);
            if (!PhoneResult.IsValid)
            {
                AddInvalid(PhoneResult.Message);
            }
        }

        private void ValidateGender()
        {
            // Gender must be exactly one character after trimming and then one of M, F or U; e.g.
            // "X" passes the length check but gets "Invalid gender".
            const string GENDERS = "MFU";
            
            GenderResult = ItemValidator.ValidateMinMaxLength("gender", patient.Gender, 1, 1);
            if (GenderResult.IsValid)
            {
                if (!GENDERS.Contains(patient.Gender))
                {
                    GenderResult = new ValidationResult(false, "Invalid gender");
                    AddInvalid(GenderResult.Message);
                }
            }
            else if (!GenderResult.IsValid)
            {
                AddInvalid(GenderResult.Message);
            }
        }

        /// <summary>
        /// Marks the patient invalid and appends the message, with a newline before every message
        /// after the first; the first append works on the null starting value because string
        /// concatenation treats null as empty.
        /// </summary>
        private void AddInvalid(string invalidMessage)
        {
            anyInvalid = true;

            if (!string.IsNullOrEmpty(patientInvalidMessage))
            {
                patientInvalidMessage += "\n";
            }

            patientInvalidMessage += invalidMessage;
        }
    }
}
