/*
 * Static checks that turn a field value into a ValidationResult holding a pass flag and a
 * user-facing message built from the field name. The length check trims first and reports only the
 * first rule that fails. The date check rejects only DateTime.MinValue.
 */
using System;

namespace BRIVINO.ePrescribe.Data.Allscripts
{
    internal class ItemValidator
    {
        private const string itemValidMessage = "The {0} is valid.";
        private const string minimumLengthInvalidMessage = "The {0} must be at least {1} characters.";
        private const string minimumLengthInvalidMessageSingular = "The {0} is required.";
        private const string maximumLengthInvalidMessage = "The {0} must be no more than {1} characters.";
        private const string maximumLengthInvalidMessageSingular = "The {0} must be no more than {1} character.";

        private const string dateItemInvalidMessage = "The {0} must be a valid date";

        /// <summary>
        /// Trims the value, then checks the minimum length, then the maximum length only if the
        /// minimum passed; a bound of zero or less turns that check off. A null value fails any
        /// positive minimum but never fails the maximum. Example: zip code "  1234 " with bounds 5
        /// and 10 trims to length 4 and gives "The zip code must be at least 5 characters."; a
        /// minimum of 1 uses the "is required" wording instead.
        /// </summary>
        public static ValidationResult ValidateMinMaxLength(string itemName, string itemValue, int minLength, int maxLength)
        {
            ValidationResult result = null;
            bool isInvalid = false;

            if (itemValue != null)
            {
                itemValue = itemValue.Trim();
            }
            
            if (minLength > 0)
            {
                if (itemValue == null)
                {
                    isInvalid = true;
                }
                else
                {
                    if (itemValue.Length < minLength)
                    {
                        isInvalid = true;
                    }
                }

                if (isInvalid)
                {
                    if (minLength == 1)
                    {
                        result = new ValidationResult(false, string.Format(minimumLengthInvalidMessageSingular, itemName, minLength));
                    }
                    else
                    {
                        result = new ValidationResult(false, string.Format(minimumLengthInvalidMessage, itemName, minLength));
                    }
                }
            }

            // This is skipped once the minimum has failed, so at most one failure message comes
            // out; e.g. state "TEX" with maximum 2 gives "The state must be no more than 2
            // characters."
            if ((!isInvalid) && maxLength > 0)
            {
                if (itemValue != null)
                {
                    if (itemValue.Length > maxLength)
                    {
                        isInvalid = true;
                        if (maxLength == 1)
                        {
                            result = new ValidationResult(false, string.Format(maximumLengthInvalidMessageSingular, itemName, maxLength));
                        }
                        else
                        {
                            result = new ValidationResult(false, string.Format(maximumLengthInvalidMessage, itemName, maxLength));
                        }
                    }
                }
            }

            if (!isInvalid)
            {
                result = new ValidationResult(true, string.Format(itemValidMessage, itemName));
            }
            
            return result;
        }

        /// <summary>
        /// A date equal to DateTime.MinValue, the default for an unset DateTime, fails; any other
        /// value passes.
        /// </summary>
        public static ValidationResult ValidateDate(string itemName, DateTime itemValue)
        {
            ValidationResult result;
            bool isInvalid = false;

            // The flag set here marks a date other than MinValue, and the next branch turns that
            // into the valid result.
            if (itemValue != DateTime.MinValue)
            {
                isInvalid = true;
            }
            
            if (isInvalid)
            {
                result = new ValidationResult(true, string.Format(itemValidMessage, itemName));
            }
            else
            {
                result = new ValidationResult(false, string.Format(dateItemInvalidMessage, itemName));
            }
            
            return result;
        }
    }
}
