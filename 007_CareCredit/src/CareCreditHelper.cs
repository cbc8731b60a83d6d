/*
 * Stores and reads CareCredit settings in the options table under the "CareCredit" section, and
 * builds the PrefillData record sent to CareCredit from a patient and a purchase amount. Each
 * patient field is checked against a length limit and an allowed character set, and a field that
 * fails is sent as null rather than trimmed. Names and phone numbers are cleaned first: disallowed
 * characters are stripped, and phone letters become keypad digits. Two region checks gate the
 * feature and its logging to the USA business rule region.
 */
namespace CareCredit
{
    using System;
    using System.Linq;
    using System.Net.Mail;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;
    using Rallato.Common;
    using Rallato.POAssist;
    using Rallato.PORep.Misc;
    using Rallato.Shared.Nondb;
    using CareCreditAPI; 
    public static class CareCreditHelper
    {
        public const string Carecredit = "CareCredit";
        public const string MID = "MID";
        public const string CareCreditWebsite = "http://www.carecredit.com";
        public const string CallLabelText = "Call (866) 304-9064 or visit";
        public const string CareCreditWebsiteProviderCenter = "https://www.carecredit.com/providercenter/";
        public const string PaymentType = "PaymentType";
        public const string AdjustmentType = "AdjustmentType";

        /// <summary>
        /// Returns true only when the stored MID value is neither null nor empty, so a MID saved as
        /// an empty string counts as not set.
        /// </summary>
        public static bool IsMidInDatabase()
        {
            if (string.IsNullOrEmpty(new OptionsRecord(Carecredit, MID, string.Empty).Optionvalue))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A record whose AutoModifiedTime is still DateTime.MinValue after loading is taken as not
        /// yet stored, so it is inserted; otherwise the existing row is updated.
        /// </summary>
        public static void SaveValueToOptionsTable(string optionKey, string valueString)
        {
            var record = new OptionsRecord(Carecredit, optionKey, string.Empty);
            record.Optionsection = Carecredit;
            record.Optionkey = optionKey;
            record.Optionvalue = valueString;

            if (record.AutoModifiedTime == DateTime.MinValue)
            {
                record.Insert();
            }
            else
            {
                record.Update();
            }
        }

        public static string GetValuesFromOptionsTable(string optionKey)
        {
            return new OptionsRecord(Carecredit, optionKey, string.Empty).Optionvalue;
        }

        /// <summary>
        /// The landing page, partner code and the "0000" invoice and record numbers are fixed for
        /// every call. Only MerchantNumber and the patient fields vary. When patient is null, the
        /// name, address, email and cell phone fields are set to null.
        /// </summary>
        public static PrefillData PreparePrefillRecord(Patient patient, LandingPage landingPage, double purchaseAmount)
        {

            var prefillData = new PrefillData();
            prefillData.LandingPage = "home";
            prefillData.MerchantNumber = GetValuesFromOptionsTable(MID);
            prefillData.PartnerCode = "1015";
            prefillData.InvoiceNumber = "0000";
            prefillData.RecordId = "0000";

            if (patient != null)
            {
                prefillData.ClientFName = CleanNameField(patient.FirstName);
                prefillData.ClientLName = CleanNameField(patient.LastName);
                prefillData.ClientMName = CleanNameField(patient.MiddleName);
                // Inside a character class the commas are literal, so commas are also accepted;
                // the check runs before the null test, so a null Street is read as empty
                // there.
                var isValidString = Regex.Replace(patient.Address.Street ?? string.Empty, @"[A-Z,a-z,0-9, ,.,-,-,#,_]", "").Length == 0;

                if (!string.IsNullOrEmpty(patient.Address.Street) && !(patient.Address.Street.Length > 25) && isValidString)
                {
                    prefillData.MailingAddress1 = patient.Address.Street;
                }
                else
                {
                    prefillData.MailingAddress1 = null;
                }

                isValidString = Regex.Replace(patient.Address.Street2 ?? string.Empty, @"[A-Z,a-z,0-9, ,.,-,-,#,_]", "").Length == 0;

                if (!string.IsNullOrEmpty(patient.Address.Street2) && !(patient.Address.Street2.Length > 25) && isValidString)
                {
                    prefillData.AptNumber = patient.Address.Street2;
                }
                else
                {
                    prefillData.AptNumber = null;
                }

                // Digits and hyphens only, at most 10 characters: "12345-6789" is exactly 10 and
                // passes, and "12345-67890" is rejected.
                isValidString = Regex.Replace(patient.Address.Zip ?? string.Empty, @"[0-9,-]", "").Length == 0;

                if (!string.IsNullOrEmpty(patient.Address.Zip) && !(patient.Address.Zip.Length > 10) && isValidString)
                {
                    prefillData.Zipcode = patient.Address.Zip;
                }
                else
                {
                    prefillData.Zipcode = null;
                }

                isValidString = Regex.Replace(patient.Address.City ?? string.Empty, @"[A-Z,a-z, ]", "").Length == 0;

                if (!string.IsNullOrEmpty(patient.Address.City) && !(patient.Address.City.Length > 20) && isValidString)
                {
                    prefillData.City = patient.Address.City;
                }
                else
                {
                    prefillData.City = null;
                }

                isValidString = Regex.Replace(patient.Address.State ?? string.Empty, @"[A-Z,a-z]", "").Length == 0;

                // State must be exactly two letters, so "TX" passes and "Texas" becomes null.
                if (!string.IsNullOrEmpty(patient.Address.State) && patient.Address.State.Length == 2 && isValidString)
                {
                    prefillData.State = patient.Address.State;
                }
                else
                {
                    prefillData.State = null;
                }

                // An unset birth date (DateTime.MinValue) is sent as null; otherwise it is sent as
                // an ISO-style date such as "1980-03-07".
                prefillData.DateOfBirth = patient.BirthDate > DateTime.MinValue ? patient.BirthDate.ToString("yyyy-MM-dd") : null;

                if (!string.IsNullOrEmpty(patient.Email_Address))
                {
                    try
                    {
                        // MailAddress is used only as a parser: a FormatException marks the
                        // address invalid, and the object itself is discarded.
                        MailAddress m = new MailAddress(patient.Email_Address);
                        isValidString = true;
                    }
                    catch (FormatException)
                    {
                        isValidString = false;
                    }

                    if (patient.Email_Address.Length <= 60 && isValidString)
                    {
                        prefillData.EMail = patient.Email_Address;
                    }
                    else
                    {
                        prefillData.EMail = null;
                    }
                }
                else
                {
                    prefillData.EMail = null;
                }

                prefillData.HomePhone = CleanPhoneNumber(patient.HomePhone);
                prefillData.CellPhone = CleanPhoneNumber(patient.MobilePhone);
            }
            else
            {
                prefillData.ClientFName = null;
                prefillData.ClientLName = null;
                prefillData.ClientMName = null;
                prefillData.MailingAddress1 = null;
                prefillData.AptNumber = null;
                prefillData.Zipcode = null;
                prefillData.City = null;
                prefillData.State = null;
                prefillData.EMail = null;
                prefillData.CellPhone = null;
            }

            // The same amount argument becomes PurchaseAmount for a transaction or RefundAmount
            // for a return. Enrollment, or any other value, leaves both amounts unset.
            switch (landingPage)
            {
                case LandingPage.Enrollment:
                    break;
                case LandingPage.Transaction:
                    prefillData.PurchaseAmount = purchaseAmount;
                    break;
                case LandingPage.Return:
                    prefillData.RefundAmount = purchaseAmount;
                    break;
            }

            return prefillData;
        }

        /// <summary>
        /// Unlike the address checks, a name is stripped rather than rejected: "O'Brien-Smith"
        /// becomes "OBrienSmith". It is null only if nothing but whitespace remains or the result
        /// is longer than 25 characters.
        /// </summary>
        private static string CleanNameField(string name)
        {
            var regex = new Regex("[^a-z,A-Z, ]", RegexOptions.Compiled);
            var cleanName = regex.Replace(name ?? string.Empty, "");

            if (string.IsNullOrWhiteSpace(cleanName) || cleanName.Length > 25)
            {
                return null;
            }
            return cleanName;
        }

        /// <summary>
        /// Separators are stripped first, then letters are turned into keypad digits, and the
        /// result must be exactly 10 characters. For example, "(800) FLOWERS" becomes "800FLOWERS"
        /// and then "8003569377". Input of 7 or 11 digits returns null.
        /// </summary>
        private static string CleanPhoneNumber(string phoneNumber)
        {
            if (!string.IsNullOrEmpty(phoneNumber))
            {
                Regex rgx = new Regex("[^A-Z,a-z,\\d]", RegexOptions.Compiled);
                string result = rgx.Replace(phoneNumber, "");

                Regex rgx1 = new Regex("[a-z,A-Z]", RegexOptions.Compiled);

                result = rgx1.Replace(result, new MatchEvaluator(ParseAlphaPhoneNumberChars));

                if (result.Length != 10) 
                {
                    return null;
                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// Maps one letter to its telephone keypad digit, using the first character of the match,
        /// lower-cased. Any letter past 'v' (w, x, y, z) falls through to "9".
        /// </summary>
        private static string ParseAlphaPhoneNumberChars(Match match)
        {
            var c = match.Value.ToLower().First();

            if (c == 'a' || c == 'b' || c == 'c')
                return "2";

            if (c == 'd' || c == 'e' || c == 'f')
                return "3";

            if (c == 'g' || c == 'h' || c == 'i')
                return "4";
            
            if (c == 'j' || c == 'k' || c == 'l')
                return "5";
            
            if (c == 'm' || c == 'n' || c == 'o')
                return "6";

            if (c == 'p' || c == 'q' || c == 'r' || c == 's')
                return "7";

            if (c == 't' || c == 'u' || c == 'v')
                return "8";

            return "9";
        }

        /// <summary>
        /// True only when the business rule region is USA.
        /// </summary>
        public static bool IsCareCreditFeatureAvailable()
        {
            if (BussinessRegionGetter.BusinessRuleRegion != EBusinessRuleRegion.USA)
            {
                return false;
            }

            return true;
        }

        public static bool IsCareCreditLoggingOn()
        {

            // Logging also needs the "Features"/"IsCareCreditLoggingOn" setting read by
            // RegFuncs.ReadInfInt to equal 1. When the setting is absent it reads as the default
            // 0, so logging is off.
            if (BussinessRegionGetter.BusinessRuleRegion != EBusinessRuleRegion.USA || RegFuncs.ReadInfInt("Features", "IsCareCreditLoggingOn", 0) != 1)
                return false;


            return true;
        }


    }
}
