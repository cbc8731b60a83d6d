/*
 * Checks a Site's fields against length limits once, in the constructor, and exposes one
 * ValidationResult per field plus an overall SiteResult. Each private Validate method stores its
 * field's result and sets the shared anyInvalid flag when that result is invalid, so SiteResult is
 * decided only after every check has run. The grouping picks the path: a Group site is checked
 * only for its parent site id, and any other site is checked for name, address, contact and time
 * zone fields. FullAddressResult merges the five address results into one message for display.
 */
using System;
using System.Linq;
using BRIVINO.ePrescribe.Data.Common;


namespace BRIVINO.ePrescribe.Data.Allscripts
{
    /// <summary>
    /// This class verifies that all the data for a given site is sufficient to fufill 
    /// the site registration. The field
    /// can be either vaild or invalid. If any are invalid the SiteResult is set to invalid.
    /// The SiteValidator provides an invalid message for each field
    /// that users can not pass the empty fields or fields whose lengths are too long.
    /// </summary>
    public class SiteValidator
    {
        /// <summary>
        /// Per-field results filled in by the constructor. On the Group path only GroupingResult,
        /// MemberOfResult and SiteResult are set and the rest stay null; on any other grouping
        /// MemberOfResult stays null.
        /// </summary>
        public ValidationResult SiteNameResult;
        
        public ValidationResult AddressResult;

        public ValidationResult Address2Result;
        
        public ValidationResult CityResult;
        
        public ValidationResult StateResult;
        
        public ValidationResult ZipResult;
        
        public ValidationResult PhoneResult;
        
        public ValidationResult FaxResult;

        public ValidationResult TimeZoneResult;
        
        public ValidationResult MemberOfResult;
       
        public ValidationResult GroupingResult;

        public ValidationResult SiteResult;

       
        private Site site;
        /// <summary>
        /// Only ever set to true by the checks and never cleared, so a single failing field makes
        /// SiteResult invalid.
        /// </summary>
        private bool anyInvalid;

        /// <summary>
        /// Validates all The fields that are necessary for information about the onsite
        /// </summary>
        /// <param name="tempSite">The Site to be validated</param>
        public SiteValidator(Site tempSite)
        {
            site = tempSite;
            anyInvalid = false;

            // Runs for every grouping. A None grouping is marked invalid here, but because it is
            // not Group it still goes through the full field checks below, so their results are
            // filled in as well.
            ValidateGrouping();
       

            if (tempSite.Grouping == SiteGrouping.Group )
            {
                ValidateMemberOf();
            }
            else
            {
                ValidateSiteName();
                ValidateAddress();
                ValidateAddress2();
                ValidateCity();
                ValidateState();
                ValidateZip();
                ValidatePhone();
                ValidateFax();
                ValidateTimeZone();
            }


            // Evaluated after all checks, since each check can only turn anyInvalid on.
            if (!anyInvalid)
            {
                SiteResult = new ValidationResult(true, "Site is valid.");
            }
            else
            {
                SiteResult = new ValidationResult(false, "Site has validation errors");
            }
        }

        /// <summary>
        /// The missed message of the address attributes that are invalid
        /// </summary>
        public ValidationResult FullAddressResult
        {
            // Reads the five address result fields, which are only assigned on the non-Group path,
            // so this getter needs a site that was not validated as Group.
            get
            {
                ValidationResult result;
                bool atleastOneIsInvalid = false;
                string message = "";

                if (!AddressResult.IsValid)
                {
                    atleastOneIsInvalid = true;
                    // Messages are joined in the order address, second line, city, state, zip,
                    // with a newline and then a space placed before each later message. With only
                    // city and zip invalid, the result is a newline and space, the city message,
                    // then a newline and space and the zip message.
                    message = AddressResult.Message;
                }

                if (!Address2Result.IsValid)
                {
                    atleastOneIsInvalid = true;
                    message += string.Format("\n {0}", Address2Result.Message);
                }

                if (!CityResult.IsValid)
                {
                    atleastOneIsInvalid = true;
                    message += string.Format("\n {0}", CityResult.Message);
                }

                if (!StateResult.IsValid)
                {
                    atleastOneIsInvalid = true;
                    message += string.Format("\n {0}", StateResult.Message);
                }
                if (!ZipResult.IsValid)
                {
                    atleastOneIsInvalid = true;
                    message += string.Format("\n {0}", ZipResult.Message);
                }

                if (atleastOneIsInvalid)
                {
                    result = new ValidationResult(false, message);
                }
                else
                {
                    result = new ValidationResult(true, "The address is valid");
                }

                return result;
            }
        }

        private void ValidateSiteName()
        {
            SiteNameResult = ItemValidator.ValidateMinMaxLength("site name", site.SiteName, 1, 40);
            if (!SiteNameResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateAddress()
        {
            AddressResult = ItemValidator.ValidateMinMaxLength("address", site.Address, 1, 35);
            if (!AddressResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateAddress2()
        {
            // The lower bound is 0 here, against 1 for the first address line.
            Address2Result = ItemValidator.ValidateMinMaxLength("second address line", site.Address2, 0, 35);
            if (!Address2Result.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateCity()
        {
            CityResult = ItemValidator.ValidateMinMaxLength("city", site.City, 1, 20);
            if (!CityResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateState()
        {
            // State uses 2 as both bounds, so only an exactly two-character value fits the range.
            StateResult = ItemValidator.ValidateMinMaxLength("state", site.State, 2, 2);
            if (!StateResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateZip()
        {
            ZipResult = ItemValidator.ValidateMinMaxLength("zip code", site.Zip, 1, 10);
            if (!ZipResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidatePhone()
        {
            PhoneResult = ItemValidator.ValidateMinMaxLength("phone number", site.Phone, 1, 10);
            if (!PhoneResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateFax()
        {
            FaxResult = ItemValidator.ValidateMinMaxLength("fax number", site.Fax, 1, 10);
            if (!FaxResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateTimeZone()
        {
            // Time zone allows up to 200 characters, far more than the other site fields.
            TimeZoneResult = ItemValidator.ValidateMinMaxLength("time zone",
                site.TimeZone, 1, 200);
            if (!TimeZoneResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateMemberOf()
        {
            // Group sites are checked only on MemberOfSiteId1, with bounds 1 to 100.
            MemberOfResult =
                ItemValidator.ValidateMinMaxLength("member of",
                site.MemberOfSiteId1, 1, 100);
            if (!MemberOfResult.IsValid)
            {
                anyInvalid = true;
            }
        }

        private void ValidateGrouping()
        {
            // None is the only grouping rejected; every other value is accepted here.
            if (site.Grouping == SiteGrouping.None)
            {
                GroupingResult = new ValidationResult(false, "Unknown is not a valid grouping");
            }
            else
            {
                GroupingResult = new ValidationResult(
                    true, "Grouping is valid");
            }
            if (!GroupingResult.IsValid)
            {
                anyInvalid = true;
            }
        }
    }
}
