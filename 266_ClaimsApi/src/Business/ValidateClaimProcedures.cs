/*
 * Checks the service lines of a claim and reports a single ProcedureErrorEnums value for the whole
 * claim. ValidateProcedures runs ValidateProcedure on each line, and ValidateProcedure runs a
 * fixed sequence of field checks that stops at the first failure. The place-of-service check runs
 * separately, through ValidateProceduresPlaceOfService and ValidateProcedurePlaceOfService. The
 * class keeps no state between calls, and every field check is a static predicate that returns
 * true when the value passes.
 */
using ClaimsApi.Dto;
using ClaimsApi.Interface;
using ClaimsApi.Interfaces;

namespace ClaimsApi.Business
{
    public class ValidateClaimProcedures : IValidateClaimProcedures
    {
        //ADA code that pelnero uses for value when no procedure code found
        private const string UnknownAdaCode = "Unkno";

        public ValidateClaimProcedures()
        {
        }

        /// <summary>
        /// Scans the lines in order and returns the first error that is not about the charge. A
        /// zero charge does not stop the scan; it is remembered and reported only if no other line
        /// fails. Example: lines [zero charge, bad procedure code] give ProcedureCode, while [zero
        /// charge, valid line] give ChargeAmount. A claim with no service lines gives NoProcedures.
        /// </summary>
        public ProcedureErrorEnums ValidateProcedures(IPelneroClaimDto pelneroClaimDto)
        {
            bool zeroChargeFound = false;
            if (pelneroClaimDto.ServiceLines.Count > 0)
            {
                foreach (var procedure in pelneroClaimDto.ServiceLines)
                {
                    ProcedureErrorEnums returnVal = ValidateProcedure(procedure);

                    if (returnVal != ProcedureErrorEnums.NoError)
                    {
                        if (returnVal == ProcedureErrorEnums.ChargeAmount)
                        {
                            zeroChargeFound = true;
                        }
                        else
                        {
                            return returnVal;
                        }
                    }
                }
            }
            else
            {
                return ProcedureErrorEnums.NoProcedures;
            }

            if (zeroChargeFound)
            {
                return ProcedureErrorEnums.ChargeAmount;
            }
            else
            {
                return ProcedureErrorEnums.NoError;
            }
        }

        /// <summary>
        /// The checks run in this order and return at the first failure, so a line never reaches
        /// the checks after the one it fails. For example, a zero-charge line is never checked for
        /// NPI. A null RenderingProvider passes every provider check.
        /// </summary>
        public ProcedureErrorEnums ValidateProcedure(IServiceLinesItemDto procedure)
        {
            if (!IsProcedureCodeValid(procedure.ProcedureCode))
                return ProcedureErrorEnums.ProcedureCode;

            if (!IsProviderFirstNameValid(procedure.RenderingProvider))
                return ProcedureErrorEnums.RenderingProvFirstName;

            if (!IsProviderLastNameValid(procedure.RenderingProvider))
                return ProcedureErrorEnums.RenderingProvLastName;

            if (!IsRenderingProviderSpecialtyCodeValid(procedure.RenderingProvider))
                return ProcedureErrorEnums.RenderingProvSpecialtyCode;

            if (!IsProcedurePriorPlacementDateValid(procedure))
                return ProcedureErrorEnums.PriorPlacementDate;

            if (!IsProcedureChargeAmountValid(procedure.ChargeAmount))
                return ProcedureErrorEnums.ChargeAmount;

            if (!IsRenderingProviderNPIValid(procedure.RenderingProvider))
                return ProcedureErrorEnums.RenderingProvNPI;

            return ProcedureErrorEnums.NoError;
        }

        /// <summary>
        /// Fails on a null or empty code and on the placeholder code used when no procedure code
        /// was found.
        /// </summary>
        private static bool IsProcedureCodeValid(string procedureCode)
        {
            return (!string.IsNullOrEmpty(procedureCode) && (procedureCode.CompareTo(UnknownAdaCode) != 0));
        }

        /// <summary>
        /// A first name is required only when the provider entity is marked as a person, so
        /// organisations and a null provider pass.
        /// </summary>
        private static bool IsProviderFirstNameValid(ProviderDto provider)
        {
            if (provider == null) return true;

            if (IsRenderingProviderAPerson(provider))
                return (!string.IsNullOrEmpty(provider?.ProviderEntity?.FirstName));

            return true;
        }
        /// <summary>
        /// True only when ProviderEntity.IsPerson is true. A missing ProviderEntity does not
        /// compare equal to true, so that provider counts as not a person.
        /// </summary>
        private static bool IsRenderingProviderAPerson(ProviderDto provider)
        {
            if (provider == null) return true;
            bool isPerson = true;
            return isPerson.Equals(provider?.ProviderEntity?.IsPerson);
        }

        /// <summary>
        /// Unlike the first name, LastOrgName is required for people and organisations alike
        /// whenever a provider is present.
        /// </summary>
        private static bool IsProviderLastNameValid(ProviderDto provider)
        {
            if (provider == null) return true;

            return (!string.IsNullOrEmpty(provider?.ProviderEntity?.LastOrgName));
        }

        /// <summary>
        /// A missing NPI is an error only for the primary provider, and any non-empty NPI passes
        /// without further checks.
        /// </summary>
        private static bool IsRenderingProviderNPIValid(ProviderDto provider)
        {
            if (provider == null) return true;

            return (string.IsNullOrEmpty(provider?.NPI) ? !provider.IsPrimaryProvider : true);
        }

        /// <summary>
        /// Follows the same rule as the NPI check: an empty specialty code fails only when the
        /// provider is primary.
        /// </summary>
        private static bool IsRenderingProviderSpecialtyCodeValid(ProviderDto provider)
        {
            if (provider == null) return true;

            return (string.IsNullOrEmpty(provider?.SpecialtyCd) ? !provider.IsPrimaryProvider : true);
        }

        /// <summary>
        /// Fails only when the exact prior placement date is flagged as known but no date string is
        /// given.
        /// </summary>
        private static bool IsProcedurePriorPlacementDateValid(IServiceLinesItemDto procedure)
        {
            return !(procedure.ExactPriorPlacementDateKnown && string.IsNullOrEmpty(procedure.PriorPlacementDate));
        }

        /// <summary>
        /// Treats any amount strictly between -0.001 and 0.001 as zero and therefore invalid. So
        /// 0.0005 fails, while 0.001 and negative amounts such as -5 pass.
        /// </summary>
        private static bool IsProcedureChargeAmountValid(double chargeAmount)
        {
            return !(chargeAmount > -.001 && chargeAmount < .001);
        }

        /// <summary>
        /// Returns the result for the first line with an invalid place of service. Unlike
        /// ValidateProcedures, an empty line list yields NoError.
        /// </summary>
        public ProcedureErrorEnums ValidateProceduresPlaceOfService(IPelneroClaimDto pelneroClaimDto)
        {
            foreach (var serviceLine in pelneroClaimDto.ServiceLines)
            {
                var result = ValidateProcedurePlaceOfService(serviceLine);
                if (result != ProcedureErrorEnums.NoError) return result;
            }

            return ProcedureErrorEnums.NoError;
        }
        /// <summary>
        /// Accepts a null FacilityCodeValue. Any non-null value, including an empty string, must
        /// exactly match one of the 29 listed codes.
        /// </summary>
        public ProcedureErrorEnums ValidateProcedurePlaceOfService(IServiceLinesItemDto procedure)
        {
            //place of service valid value strings
            const string validPOS1 = "11";
            const string validPOS2 = "12";
            const string validPOS3 = "21";
            const string validPOS4 = "22";
            const string validPOS5 = "23";
            const string validPOS6 = "24";
            const string validPOS7 = "25";
            const string validPOS8 = "26";
            const string validPOS9 = "31";
            const string validPOS10 = "32";
            const string validPOS11 = "33";
            const string validPOS12 = "34";
            const string validPOS13 = "41";
            const string validPOS14 = "42";
            const string validPOS15 = "50";
            const string validPOS16 = "51";
            const string validPOS17 = "52";
            const string validPOS18 = "53";
            const string validPOS19 = "54";
            const string validPOS20 = "55";
            const string validPOS21 = "56";
            const string validPOS22 = "60";
            const string validPOS23 = "61";
            const string validPOS24 = "62";
            const string validPOS25 = "65";
            const string validPOS26 = "71";
            const string validPOS27 = "72";
            const string validPOS28 = "81";
            const string validPOS29 = "99";

            var validPOSArray = new string[] { validPOS1, validPOS2, validPOS3, validPOS4, validPOS5, validPOS6, validPOS7,
                                               validPOS8, validPOS9, validPOS10, validPOS11, validPOS12, validPOS13, validPOS14,
                                               validPOS15, validPOS16, validPOS17, validPOS18, validPOS19, validPOS20,
                                               validPOS21, validPOS22, validPOS23, validPOS24, validPOS25,
                                               validPOS26, validPOS27, validPOS28, validPOS29
            };


            //check if pos code is valid if supplied
            var placeOfServiceIsValid = true;
            if (procedure.FacilityCodeValue != null)
            {
                placeOfServiceIsValid = false;
                // Stops scanning as soon as a match sets the flag.
                for (var i = 0; i < validPOSArray.Length && placeOfServiceIsValid == false; i++)
                {
                    if (string.Compare(procedure.FacilityCodeValue, validPOSArray[i]) == 0)
                    {
                        placeOfServiceIsValid = true;
                    }
                }
            }

            return !placeOfServiceIsValid ? ProcedureErrorEnums.PlaceOfService : ProcedureErrorEnums.NoError;
        }
    }
}
