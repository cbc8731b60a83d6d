namespace Rallato.Common.OptionsFramework
{
    /// <summary>
    /// The stored values of the office's claim options (OptionKey.DefaultClaimBillingProvider,
    /// DefaultClaimRenderingProvider, DefaultClaimPayToProvider) and of a claim's output. A value that
    /// names none of the choices (0, a new office's rendering option) means the patient's primary provider.
    /// </summary>
    public class COptionsClaimsEOBs
    {
        /// <summary>The claim's billing provider.</summary>
        public enum EClaimsEOBsOfficeProvider
        {
            ClaimsEOBs_ProcedureProvider = 1,
            ClaimsEOBs_SpecificDefaultProvider = 2,
        }

        /// <summary>The claim's rendering provider.</summary>
        public enum EClaimsEOBsRenderingProvider
        {
            ClaimsEOBs_ProcedureProvider = 1,
            ClaimsEOBs_SpecificDefaultProvider = 2,
        }

        /// <summary>The provider whom the carrier pays.</summary>
        public enum EClaimsEOBsPayToProvider
        {
            ClaimsEOBs_RenderingProvider = 1,
            ClaimsEOBs_SpecificDefaultProvider = 2,
        }

        /// <summary>
        /// Where a claim's report request goes (its DODA Output_Option): the printer is the value that a
        /// request not sent to the batch carries (PORep's report record, 026's statements).
        /// </summary>
        public enum EClaimsEOBsOutputTo
        {
            ClaimsEOBs_Printer = 4,
        }
    }
}
