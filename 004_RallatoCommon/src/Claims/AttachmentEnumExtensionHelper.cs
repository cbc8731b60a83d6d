/*
 * Converts attachment transmission codes to display text and back. ParseString compares its input
 * against the StringValue of each code, so the two stay consistent as long as the StringValue
 * texts are distinct.
 */
namespace Rallato.Common.Claims
{
    public static class AttachmentEnumExtensionHelper
    {
        public static string StringValue(this ENonElectronicTransmissonCode value)
        {
            switch (value)
            {
                // Undefined and any code not listed below get an empty string.
                default:
                    return "";
                case ENonElectronicTransmissonCode.ByEMail:
                    return "By E-Mail";
                case ENonElectronicTransmissonCode.ByFax:
                    return "By Fax";
                case ENonElectronicTransmissonCode.BySnailMail:
                    return "By Mail";
                case ENonElectronicTransmissonCode.AvailOnRequest:
                    return "Available on request at provider site";
            }
        }

        public static ENonElectronicTransmissonCode ParseString(this string value)
        {
            // Matching is exact and case-sensitive, so "by fax" is not ByFax, and any text that
            // matches no code yields Undefined.
            if (ENonElectronicTransmissonCode.AvailOnRequest.StringValue() == value)
                return ENonElectronicTransmissonCode.AvailOnRequest;
            if (ENonElectronicTransmissonCode.BySnailMail.StringValue() == value)
                return ENonElectronicTransmissonCode.BySnailMail;
            if (ENonElectronicTransmissonCode.ByEMail.StringValue() == value)
                return ENonElectronicTransmissonCode.ByEMail;
            if (ENonElectronicTransmissonCode.ByFax.StringValue() == value)
                return ENonElectronicTransmissonCode.ByFax;

            return ENonElectronicTransmissonCode.Undefined;
        }
    }
}
