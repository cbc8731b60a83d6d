/*
 * Turns patient names, reference numbers and ZIP codes into the short, character-limited strings
 * that go into payment requests; each method stands alone and keeps no state.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace Brivino.Pos.Worldpay.Core
{
    public static class FormatUtility
    {
        public static string BuildReferenceNumber(string orderId, string patientName)
        {
            var referenceNumber = patientName + " " + orderId;
            // The cut to 50 happens before filtering, so removed punctuation can leave fewer than
            // 50 characters; a null name gives a leading space before the order id.
            if (referenceNumber.Length > 50)
            {
                referenceNumber = referenceNumber.Substring(0, 50);
            }

            // Keeps letters, digits and whitespace only, e.g. "Ann O'Neil" with "A-12" becomes
            // "Ann ONeil A12".
            return new string(referenceNumber.Where(c => char.IsLetterOrDigit(c) || char.IsWhiteSpace(c)).ToArray());
        }

        public static string FormatPatientName(string patientName)
        {
            patientName = patientName ?? string.Empty;

            if (patientName.Length > 20)
            {
                patientName = patientName.Substring(0, 20);
            }

            return patientName;
        }

        public static string FormatZip(string zipCode)
        {
            var strippedZipCode = zipCode == null ? string.Empty : StripAllNonDigitsFromZip(zipCode);

            // "12345-6789" strips to nine digits and is returned whole; eight digits such as
            // "12345678" give "12345" below; under five digits give an empty string.
            if (strippedZipCode.Length == 9)
            {
                return strippedZipCode;
            }

            if (strippedZipCode.Length >= 5)
            {
                return strippedZipCode.Substring(0, 5);
            }

            return string.Empty;
        }

        private static string StripAllNonDigitsFromZip(string zipCode)
        {
            return Regex.Replace(zipCode, @"\D", string.Empty);
        }
    }
}
