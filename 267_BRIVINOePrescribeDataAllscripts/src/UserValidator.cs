/*
 * Checks a User for a given product type once, in the constructor, and exposes one
 * ValidationResult per field plus an overall UserResult. Each private Validate method stores its
 * field's result and sets the shared anyInvalid flag when that result is invalid, so UserResult is
 * decided only after every check has run. Licensing fields such as NPI, state license number,
 * issuing state and license expiration are checked only for doctors, nurse practitioners and
 * physician assistants. The product type decides which local id key is required. FullNameResult
 * merges the five name results into one message.
 */
using System;
using BRIVINO.ePrescribe.Data.Common;


namespace BRIVINO.ePrescribe.Data.Allscripts
{
    /// <summary>
    /// This class verifies that all the data for a given user is sufficient to fufill 
    /// the user registration company / user registration services. The field
    /// can be either vaild or invalid. If any are invalid the UserResult is set to invalid.
    /// The UserValidator provides an invalid message for each field
    /// that users can not pass the empty fields or fields whose lengths are too long.
    /// </summary>
    public class UserValidator
    {
        /// <summary>
        /// Per-field results filled in by the constructor. All of them stay null when the user is
        /// null, and ProviderResult and LocalLogonIdResult are set only for the products that need
        /// them.
        /// </summary>
        public ValidationResult eRxUserNameResult;
        
        public ValidationResult TitleResult;
        
        public ValidationResult FirstNameResult;
        
        public ValidationResult LastNameResult;
        
        public ValidationResult MiddleInitialResult;
        
        public ValidationResult SuffixResult;
        
        public ValidationResult EmailResult;
        
        public ValidationResult NpiResult;
        
        public ValidationResult DeaResult;
        
        public ValidationResult DeaExpireDateResult;

        public ValidationResult StateLicenseNumberResult;

        public ValidationResult IssuingStateResult;

        public ValidationResult StateLicenseExpirationResult; 
        
        public ValidationResult ProviderTypeResult;
        
        public ValidationResult ProviderResult;
        
        public ValidationResult LicenseIdResult;

        public ValidationResult PartnerIdResult;
        
        public ValidationResult LocalLogonIdResult;

        public ValidationResult UserResult;

        private User user;
        /// <summary>
        /// Only ever set to true by the checks, so a single failure makes UserResult invalid.
        /// </summary>
        private bool anyInvalid;

        /// <summary>
        /// Validates all The fields that are necessary for registering or updating
        /// users using the software to sign onto ePrescribe
        /// </summary>
        /// <param name="tempUser">The user to be validated</param>
        /// <param name="product">The Product type that is validating the user: (CompleteEmr etc...)</param>
        public UserValidator(User tempUser, ProductType product)
        {
            user = tempUser;
            anyInvalid = false;

            // A null user skips every field check and goes straight to an invalid UserResult.
            if (tempUser == null)
            {
                anyInvalid = true;
            }
            else
            {
                ValidateeRxUserName();
                ValidateTitle();
                ValidateFirstName();
                ValidateLastName();
                ValidateMiddleInitial();
                ValidateSuffix();
                ValidateEmail();
                ValidateNpi();
                // The DEA checks take the product because their provider test also depends on it.
                ValidateDea(product);
                ValidateDeaExpireDate(product);
                ValidateStateLicenseNumber();
                ValidateIssuingState();
                ValidateStateLicenseExpiration();
                ValidateProviderType();
                ValidateLicenseId();
                ValidatePartnerId();

                // CompleteEmr and Rcopia require LocalUserId1 in ProviderResult, Ddi requires
                // LocalUserId1 in LocalLogonIdResult, and Ehr requires both LocalUserId1 and
                // LocalUserId2. Any other product gets no key check, and both key results stay
                // null.
                switch (product)
                {
                    case ProductType.CompleteEmr:
                        ValidateProviderKey();
                        break;
                    case ProductType.Ddi:
                        ValidateLocalLogonId();
                        break;
                    case ProductType.Ehr:
                        ValidateProviderCompoundKey();
                        break;
                    case ProductType.Rcopia:
                        ValidateProviderKey();
                        break;
                }
            }
           

            if (anyInvalid)
            {
                UserResult = new ValidationResult(false, "User has validation errors");
            }
            else
            {
                UserResult = new ValidationResult(true, "User data is valid");
            }

        }

        /// <summary>
        /// The message of all Name fields in the case they are invalid
        /// </summary>
        public ValidationResult FullNameResult
        {
            // Reads the five name results, so it needs an instance that was built with a non-null
            // user.
            get
            {
                ValidationResult result;
                bool atleastOneIsInvalid = false;
                string message = "";

                // The order is last name, title, first name, middle initial, suffix, and a newline
                // goes between messages only when one already precedes it. With title and suffix
                // invalid, the result is the title message, a newline, then the suffix message,
                // with no leading newline.
                if (!LastNameResult.IsValid)
                {
                    atleastOneIsInvalid = true;
                    message = LastNameResult.Message;
                }

                if (!TitleResult.IsValid)
                {
                    if(atleastOneIsInvalid)
                    { 
                        message += "\n"; 
                    }
                    atleastOneIsInvalid = true;
                    message += string.Format("{0}", TitleResult.Message);
                }

                if (!FirstNameResult.IsValid)
                {
                    if (atleastOneIsInvalid)
                    {
                        message += "\n";
                    }
                    atleastOneIsInvalid = true;
                    message += string.Format("{0}", FirstNameResult.Message);
                }

                if (!MiddleInitialResult.IsValid)
                {
                    if (atleastOneIsInvalid)
                    {
                        message += "\n";
                    }
                    atleastOneIsInvalid = true;
                    message += string.Format("{0}", MiddleInitialResult.Message);
                }

                if (!SuffixResult.IsValid)
                {
                    if (atleastOneIsInvalid)
                    {
                        message += "\n";
                    }
                    atleastOneIsInvalid = true;
                    message += string.Format("{0}", SuffixResult.Message);
                }

                if (atleastOneIsInvalid)
                {
                    result = new ValidationResult(false, message);
                }
                else
                {
                    result = new ValidationResult(true, "The name is valid");
                }

                return result;
            }
        }

        private void ValidateeRxUserName()
        {
            // The eRx user name must be present and at most 100 characters long.
            eRxUserNameResult = ItemValidator.ValidateMinMaxLength( "eRx user name", user.eRxUserName, 1, 100);
            if (!eRxUserNameResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateTitle()
        {
            // Title, middle initial and suffix use a lower bound of 0, unlike the last and first
            // names, which use 1.
            TitleResult = ItemValidator.ValidateMinMaxLength( "title", user.Title, 0, 20);
            if (!TitleResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateFirstName()
        {
            FirstNameResult = ItemValidator.ValidateMinMaxLength("first name", user.FirstName, 1, 15);
            if (!FirstNameResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateLastName()
        {
            LastNameResult = ItemValidator.ValidateMinMaxLength( "last name", user.LastName, 1, 20);

            if (!LastNameResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateMiddleInitial()
        {
            // An upper bound of 1 limits this field to a single character.
            MiddleInitialResult = ItemValidator.ValidateMinMaxLength("middle initial", user.MiddleInitial, 0, 1);
            if (!MiddleInitialResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateSuffix()
        {
            SuffixResult = ItemValidator.ValidateMinMaxLength("suffix", user.Suffix, 0, 6);
            if (!SuffixResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateEmail()
        {
            EmailResult = ItemValidator.ValidateMinMaxLength("email", user.Email, 1, 100);
            if (!EmailResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateNpi()
        {
            // NPI is checked only for doctors, nurse practitioners and physician assistants. Any
            // other provider type, including Unknown, gets a valid result here and leaves the
            // rejection of Unknown to ValidateProviderType.
            if (user.ProviderType == ProviderType.Doctor ||
                user.ProviderType == ProviderType.NursePractitioner ||
                user.ProviderType == ProviderType.PhysicianAssistant)
            {
                NpiResult = ItemValidator.ValidateMinMaxLength("npi", user.Npi, 1, 10);
            }
            else
            {
                NpiResult = new ValidationResult(true, "The NPI is not required");
            }

            if (!NpiResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateDea(ProductType product)
        {
            // The condition matches a doctor under any product, and a nurse practitioner or
            // physician assistant only under CompleteEmr or Rcopia.
            if (user.ProviderType == ProviderType.Doctor ||
                ((product == ProductType.CompleteEmr || product == ProductType.Rcopia) &&
                (user.ProviderType == ProviderType.NursePractitioner ||
                user.ProviderType == ProviderType.PhysicianAssistant)))
            {
                DeaResult = new ValidationResult(true, "The dea number is not required");
            }
            else
            {
                DeaResult = new ValidationResult(true, "The dea number is not required");
            }

            if (!DeaResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateDeaExpireDate(ProductType product)
        {
            // Uses the same provider and product test as ValidateDea.
            if (user.ProviderType == ProviderType.Doctor ||
                ((product == ProductType.CompleteEmr || product == ProductType.Rcopia) &&
                (user.ProviderType == ProviderType.NursePractitioner ||
                user.ProviderType == ProviderType.PhysicianAssistant)))
            {
                DeaExpireDateResult = new ValidationResult(true, "The dea number is not required"); 
            }
            else
            {
                DeaExpireDateResult = new ValidationResult(true, "The dea number is not required");
            }

            if (!DeaExpireDateResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateStateLicenseNumber()
        {
            // State license number, with bounds 1 to 14, applies to the same three provider types
            // as NPI.
            if (user.ProviderType == ProviderType.Doctor ||
                user.ProviderType == ProviderType.NursePractitioner ||
                user.ProviderType == ProviderType.PhysicianAssistant)
            {
                StateLicenseNumberResult = 
                    ItemValidator.ValidateMinMaxLength("state license number", user.StateLicenseNumber, 1, 14);
            }
            else
            {
                StateLicenseNumberResult = new ValidationResult(true, "The state license number is not required");
            }

            if (!StateLicenseNumberResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateIssuingState()
        {
            if (user.ProviderType == ProviderType.Doctor ||
                user.ProviderType == ProviderType.NursePractitioner ||
                user.ProviderType == ProviderType.PhysicianAssistant)
            {
                // Issuing state uses 2 as both bounds, like the site state.
                IssuingStateResult = ItemValidator.ValidateMinMaxLength("issuing state", user.IssuingState, 2, 2); 
            }
            else
            {
                IssuingStateResult = new ValidationResult(true, "The issuing state is not required"); 
            }

            if (!IssuingStateResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateStateLicenseExpiration()
        {
            if (user.ProviderType == ProviderType.Doctor ||
                user.ProviderType == ProviderType.NursePractitioner ||
                user.ProviderType == ProviderType.PhysicianAssistant)
            {
                // The expiration date goes through ItemValidator.ValidateDate instead of a length
                // check.
                StateLicenseExpirationResult = ItemValidator.ValidateDate(
                    "state license expiration date", user.StateLicenseExpireDate);
            }
            else
            {
                StateLicenseExpirationResult = new ValidationResult(
                    true, "The state license expiration date is not required");
            }

            if (!StateLicenseExpirationResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateProviderType()
        {
            // Unknown is the only provider type rejected.
            if (user.ProviderType == ProviderType.Unknown)
            {
                ProviderTypeResult = new ValidationResult(false, "A user type must be selected");
            }
            else
            {
                ProviderTypeResult = new ValidationResult(true, "The user type is valid");
            }

            if (!ProviderTypeResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateProviderCompoundKey()
        {
            // The second id is checked only when the first passes, so ProviderResult holds the
            // first failure, and LocalUserId2 is never examined if LocalUserId1 fails.
            ProviderResult = ItemValidator.ValidateMinMaxLength( "user", user.LocalUserId1, 1, -1);
            if (ProviderResult.IsValid)
            {
                ProviderResult = ItemValidator.ValidateMinMaxLength( "user", user.LocalUserId2, 1, -1);
            }

            if (!ProviderResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateProviderKey()
        {
            ProviderResult = ItemValidator.ValidateMinMaxLength("user", user.LocalUserId1, 1, -1);
            if (!ProviderResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateLicenseId()
        {
            // A license id equal to Guid.Empty is rejected; any other GUID passes.
            if ( user.LicenseId == Guid.Empty)
            {
                LicenseIdResult = new ValidationResult(false, "The license id is invalid");
            }
            else
            {
                LicenseIdResult = new ValidationResult(true, "The license id is valid");
            }

            if (!LicenseIdResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidatePartnerId()
        {
            // The partner id follows the same Guid.Empty rule as the license id.
            if (user.PartnerId == Guid.Empty)
            {
                PartnerIdResult = new ValidationResult(false, "The partner id is invalid");
            }
            else
            {
                PartnerIdResult = new ValidationResult(true, "The partner id is valid");
            }

            if (!PartnerIdResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateLocalLogonId()
        {
            // Checks LocalUserId1, the same field as ValidateProviderKey, but stores the result in
            // LocalLogonIdResult.
            LocalLogonIdResult = ItemValidator.ValidateMinMaxLength( "logon user", user.LocalUserId1, 1, -1);
            if (!LocalLogonIdResult.IsValid)
            {
                anyInvalid = true;
            }
        }
    }
}
