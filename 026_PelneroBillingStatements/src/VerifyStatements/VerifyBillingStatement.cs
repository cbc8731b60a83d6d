/*
 * Wraps a BillingStatement for the verification screen, exposing its figures as display values and
 * routing edits back into the wrapped statement. The three delivery flags are nullable. They read
 * null when that delivery is switched off or the guarantor's data cannot support it, and otherwise
 * show the statement's own flag. Edits to birth date, email, mobile phone and text consent mark
 * NeedsUpdating, which SaveGuarantorRecordService uses to pick the records it writes back.
 */
namespace Pelnero.BillingStatements.VerifyStatements
{
    using System;
    using Rallato.Common;
    using Rallato.Common.Patient;
    using Entities;
    using static Rallato.Common.Patient.PatientEnumExtensionHelper;

    public class VerifyBillingStatement
    {
        /// <summary>
        /// Feature switches from the caller; turning one off makes the matching Send property read
        /// null.
        /// </summary>
        public bool EnableEstatements { get; set; }
        public bool EnableMailedStatements { get; set; }
        public bool EnableTextStatements { get; set; }
        public VerifyBillingStatement(BillingStatement billingStatement, bool enableEstatements, bool enableMailedStatements, bool enableTextStatements, bool officeAcknowledgement)
        {
            EnableEstatements = enableEstatements;
            EnableMailedStatements = enableMailedStatements;
            EnableTextStatements = enableTextStatements;
            OriginalStatement = billingStatement;
            OfficeAcknowledgement = officeAcknowledgement;
        }

        public BillingStatement OriginalStatement { get; }

        public bool? SendByText
        {
            get
            {
                // Texting needs a non-blank mobile number with text consent, texting enabled, a
                // complete mailing address and office acknowledgement; any gap gives null.
                if (!RequiredMobilePhoneNumberIsValidAndHasTextConsent() || !EnableTextStatements ||
                    !RequiredMailingAddressIsValid() || !RequireOfficeAcknowledgement()) return null;
                return OriginalStatement.SendByText;
            }
            set
            {
                // Lifted comparison: null differs from both true and false, so setting null writes
                // false, while a value equal to the current flag writes nothing.
                if (value != OriginalStatement.SendByText)
                {
                    OriginalStatement.SendByText = value ?? false;
                }
            }
        }

        private bool RequireOfficeAcknowledgement()
        {
            return OfficeAcknowledgement;
        }

        public bool OfficeAcknowledgement { get; set; }

        private bool RequiredMobilePhoneNumberIsValidAndHasTextConsent()
        {
            // Reads the raw Address.MobilePhone, not the formatted MobilePhone property.
            return !string.IsNullOrWhiteSpace(Address.MobilePhone) && PhoneTextConsent;
        }

        public bool? SendByMail
        {
            get
            {
                if (!RequiredMailingAddressIsValid() || !EnableMailedStatements) return null;
                return OriginalStatement.SendByMail;
            }
            set
            {
                if (value != OriginalStatement.SendByMail)
                {
                    OriginalStatement.SendByMail = value ?? false;
                }
            }
        }

        private bool RequiredMailingAddressIsValid()
        {
            // All four address parts must be non-blank and the zip must pass IsValidZip; every
            // delivery method depends on this check.
            return !string.IsNullOrWhiteSpace(Address.Line1)
                   && !string.IsNullOrWhiteSpace(Address.City)
                   && !string.IsNullOrWhiteSpace(Address.State)
                   && !string.IsNullOrWhiteSpace(Address.Zip)
                   && Address.Zip.IsValidZip();
        }

        public bool? SendElectronically
        {
            get
            {
                // Email delivery needs a birth date and an email, as well as a valid mailing
                // address and e-statements enabled.
                if (!RequiredEmailValuesAreValid() || !RequiredMailingAddressIsValid() || !EnableEstatements) return null;
                return OriginalStatement.SendElectronically;
            }
            set
            {
                if (value != OriginalStatement.SendElectronically)
                {
                    OriginalStatement.SendElectronically = value ?? false;
                }
            }
        }

        private bool RequiredEmailValuesAreValid()
        {
            return !string.IsNullOrWhiteSpace(DateOfBirth)
                   && !string.IsNullOrWhiteSpace(Email);
        }

        private string guarantorName;

        /// <summary>
        /// Built once on first read as "LastName, FirstName MI"; later name changes on the original
        /// are not reflected.
        /// </summary>
        public string GuarantorName => guarantorName ??
                                       (guarantorName =
                                           OriginalStatement.LastName + ", " + OriginalStatement.FirstName + " " +
                                           OriginalStatement.MI);

        public decimal Balance => OriginalStatement.TotalPatientAmount;

        public decimal Aging0to30 => OriginalStatement.Balance0to30Days;

        public decimal Aging31to60 => OriginalStatement.Balance31to60Days;

        public decimal Aging61to90 => OriginalStatement.Balance61to90Days;

        public decimal AgingOver90 => OriginalStatement.BalanceOver90Days;

        public decimal Total => OriginalStatement.Total;

        public decimal AmountDue => OriginalStatement.PaymentDueNow;

        /// <summary>
        /// Shows "N/A" when there is no estimate, otherwise two decimals with group separators in
        /// the current culture, e.g. 1234.5 as "1,234.50" under en-US.
        /// </summary>
        public string InsuranceEstimate => !OriginalStatement.TotalInsuranceEstimate.HasValue
            ? "N/A"
            : string.Format("{0:N2}", OriginalStatement.TotalInsuranceEstimate.Value);

        public string LastVisitDate => GetDateString(OriginalStatement.LastVisitDate) ?? "";

        public string LastPaymentDate => GetDateString(OriginalStatement.LastPayDate) ?? "";

        public decimal LastPaymentAmount => OriginalStatement.LastPaymentAmount;

        public string LastStatementDate => GetDateString(OriginalStatement.LastBillingDate) ?? "";

        private string GetDateString(DateTime date)
        {
            // DateTime.MinValue marks an unset date and displays as empty text rather than a
            // year-one date.
            if (date == DateTime.MinValue)
            {
                return string.Empty;
            }
            // The format comes from RegionSpecificStringGetter, so output follows the regional
            // setting.
            return date.ToString(RegionSpecificStringGetter.GetSmallDateFormat());
        }

        public string ChartNumber => OriginalStatement.ChartNumber;
        
        public int PatientId => OriginalStatement.PatientId;

        private string dateOfBirth;
        public string DateOfBirth
        {
            get
            {
                // The formatted birth date is computed once and cached; after a set it returns the
                // text as entered.
                if (dateOfBirth != null)
                {
                    return dateOfBirth;
                }
                dateOfBirth = GetDateString(OriginalStatement.DateOfBirth);
                return dateOfBirth;
            }
            set
            {
                // Unchanged text is ignored. Otherwise the original's date is updated only if
                // DateTime.Parse accepts the text, but the raw text is kept and the record is
                // flagged either way, so unparsed text is what SaveGuarantorRecordService writes.
                if (value != dateOfBirth)
                {
                    try
                    {
                        OriginalStatement.DateOfBirth = DateTime.Parse(value);
                    }
                    catch { }
                    dateOfBirth = value;
                    NeedsUpdating = true;
                }
            }
        }

        public string Email
        {
            get => OriginalStatement.Email;
            set
            {
                OriginalStatement.Email = value;
                // Every set flags the record and turns electronic sending on for a non-blank
                // address and off for a blank one, even when the value is unchanged.
                OriginalStatement.SendElectronically = !string.IsNullOrWhiteSpace(value);
                NeedsUpdating = true;
            }
        }

        public string Phone => OriginalStatement.Address.Phone.FormatPhone();

        public string MobilePhone
        {
            get => OriginalStatement.Address.MobilePhone.FormatPhone();
            set
            {
                // A blank value while IsEditing is ignored, leaving the stored number and the text
                // flag as they were.
                if (string.IsNullOrWhiteSpace(value) && IsEditing)
                {
                    return;
                }
                var formattedValue = value.FormatPhone();
                // The number is stored in formatted form, and texting is switched on or off by
                // whether anything remains after formatting.
                OriginalStatement.Address.MobilePhone = formattedValue;
                OriginalStatement.SendByText = !string.IsNullOrWhiteSpace(formattedValue);
                NeedsUpdating = true;
            }
        }

        public bool IsEditing { get; set; }

        public bool PhoneTextConsent
        {
            get => OriginalStatement.PhoneTextConsent;
            set
            {
                // Every set, even to the same value, flags the record; SaveGuarantorRecordService
                // writes the value as 1 or 0.
                OriginalStatement.PhoneTextConsent = value;
                NeedsUpdating = true;
            }
        }

        /// <summary>
        /// Set by the birth date, email, mobile phone and consent setters and never cleared in this
        /// class.
        /// </summary>
        public bool NeedsUpdating { get; set; }
        public string ProviderId => OriginalStatement.ProviderId;
        public decimal PaymentDueNow => OriginalStatement.PaymentDueNow;

        public DateTime ReportDate => OriginalStatement.ReportDate;
        public Address Address => OriginalStatement.Address;

        public string GuarantorNote
        {
            get => OriginalStatement.GuarantorNote;
            set
            {
                // Unlike the contact fields, the note does not set NeedsUpdating.
                OriginalStatement.GuarantorNote = value;
            }
        }
    }
}
