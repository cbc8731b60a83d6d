namespace ClaimsManager.UI
{
    using Rallato.Common.Claims;
    using Rallato.Common.Helpers;
    using System;

    public class ClaimSentStatusHelper
    {
        public static string GetBoolToYesNo(bool input)
        {
            if (input == true)
            {
                return ("Yes");
            }
            else
            {
                return ("No");
            }
        }

        /// <summary>
        /// converts a status code saved as an Int to the enumerated value and returns its string value.
        /// </summary>
        public static String StatusDescriptionFromInt(int statusValue)
        {
            String description = String.Empty;
            // Convert.ToInt16 throws OverflowException for values outside the Int16 range, so such
            // codes fail here rather than returning empty.
            EClaimSentStatus enumValue = (EClaimSentStatus)Convert.ToInt16(statusValue);
            Type _enumType = typeof(EClaimSentStatus);
            // An undefined code yields an empty string, not an exception or a numeric fallback.
            if (Enum.IsDefined(_enumType, enumValue))
            {
                description = EnumHelper.StringValue(enumValue);
            }
            return description;
        }
    }
}
