/*
 * Loads a medical facility's stored multi-line name-and-address text by id through the injected
 * DAO and parses it into a FacilityNameAndAddress. Load creates an empty result and ParseAddress
 * fills it in place: the first line is the name, the second is Address1, an optional third is
 * Address2, and the last line goes to ParseCityStateZip. That method splits the last line at its
 * last space and at the last comma before that space. If the text is blank, has an unexpected line
 * count or throws while parsing, the result is left partly or wholly unfilled and no exception is
 * raised.
 */
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Dto;
using Rallato.Persist.Common;
using System;

namespace ClaimsApi.Business
{
    public class MedicalFacilityAddressService
    {
        private readonly IMedicalFacilityAddressDao medicalFacilityAddressDao;

        public MedicalFacilityAddressService(IMedicalFacilityAddressDao medicalFacilityAddressDao)
        {
            this.medicalFacilityAddressDao = medicalFacilityAddressDao;
        }

        /// <summary>
        /// Builds FacilityNameAndAddress based on MedicalFacility name
        /// and address as delimited string.
        /// for example "Facility Name
        ///              123 street
        ///              los angeles, ca 98765"
        ///</summary>
        public FacilityNameAndAddress Load(int id, IConnection connection = null)
        {
            // A null connection is passed on to the DAO unchanged.
            string rawAddress = medicalFacilityAddressDao.Load(id, connection);

            var resultAddress = new FacilityNameAndAddress();

            ParseAddress(rawAddress, resultAddress);

            return resultAddress;
        }

        private static void ParseAddress(string rawAddress, FacilityNameAndAddress resultAddress)
        {
            // Null or whitespace text returns the result exactly as Load constructed it.
            if (string.IsNullOrWhiteSpace(rawAddress))
            {
                return;
            }
            try
            {
                // Splitting on both '\r' and '\n' and dropping empty entries makes "\r\n", "\n"
                // and blank lines all count as one break, so three text lines give three entries.
                string[] addressLines = rawAddress.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                if (IsNotExpectedNameAndAddressForm(addressLines.Length))
                {
                    // With 1, 2, or 5 or more lines, the whole raw text goes into Name untrimmed,
                    // line breaks included, and the other fields stay unset.
                    resultAddress.Name = rawAddress;
                    return;
                }

                resultAddress.Name = addressLines[0].Trim();
                resultAddress.Address1 = addressLines[1].Trim();

                // Only a four-line form has a second street line; with three lines Address2 is set
                // to empty.
                resultAddress.Address2 = addressLines.Length == 4 ? addressLines[2].Trim() : string.Empty;

                // The last entry is always the city line: entry 2 with three lines, entry 3 with
                // four.
                ParseCityStateZip(addressLines[addressLines.Length - 1], resultAddress);
            }
            catch
            {
                // silently fail 
            }
        }

        private static bool IsNotExpectedNameAndAddressForm(int numberOfAddressLines) 
        {
            // expecting 3 or 4 lines 
            return numberOfAddressLines <= 2 || numberOfAddressLines > 4; 
        }

        private static void ParseCityStateZip(string addressString, FacilityNameAndAddress resultAddress)
        {
            // los angeles, ca 98765"
            addressString = addressString.Trim();

            // Example "los angeles, ca 98765": the last space comes just before 98765, so Zip
            // becomes "98765". A line with no space goes into City whole.
            int lastSpaceIndex = addressString.LastIndexOf(" ", StringComparison.CurrentCulture);
            if (lastSpaceIndex == -1) 
            {
                DumpUnknownValueIntoCityName(resultAddress, addressString, 0, addressString.Length);
                return;
            }

            resultAddress.Zip = addressString.Substring(lastSpaceIndex).Trim();

            // The search runs backward from the last space and finds the comma after "los
            // angeles", giving State "ca" and City "los angeles". In "los angeles ca 98765" there
            // is no comma, so City gets "los angeles ca" and State stays unset.
            int commaPosition = addressString.LastIndexOf(",", lastSpaceIndex, StringComparison.CurrentCulture);
            if (commaPosition == -1) 
            {
                DumpUnknownValueIntoCityName(resultAddress, addressString, 0, lastSpaceIndex);
                return;
            }

            resultAddress.State = addressString.Substring(commaPosition+1, lastSpaceIndex-commaPosition-1).Trim();

            if (commaPosition == 0) 
            {
                // zip without city, state, however looks like 
                // we never had this case so doing nothing about it
                return;
            }

            resultAddress.City = addressString.Substring(0, commaPosition).Trim();
        }

         private static void DumpUnknownValueIntoCityName(FacilityNameAndAddress resultAddress, string addressString, int startIndex, int length) 
         {
             // Keeps Substring within bounds; an empty string, or a range past the end, sets
             // nothing.
             if (addressString.Length > 0 && startIndex < addressString.Length && startIndex+length <= addressString.Length)
             {
                 resultAddress.City = addressString.Substring(startIndex, length);
             }
         }
    }
}
