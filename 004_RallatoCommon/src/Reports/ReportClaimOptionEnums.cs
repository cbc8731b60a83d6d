namespace Rallato.Common.Reports
{
    /// <summary>
    /// Order is volatile - used to set report settings for generation choices in integer value stored with each <see cref="ReportData"/>settings
    /// </summary>
    public enum ReportClaimOptionEnums : int
    {
        /// <summary>
        /// The integer value is saved with report settings, so reordering changes saved choices.
        /// </summary>
        keNotSubmissionType = 0, 
        keSelectedDental = 1,      
	    keAllElecDental = 2,       // should only pick up electronic    
	    keAllDental = 3, 
	    keDialWithOutSend = 4, 
	    keReverseClaim = 5, 
	    keRetrySubmission = 6, 

        keAllClaims = 7,	        // --ALL CLAIMS (any status)
        keSelectedMed = 8, 
        keAllElecMed = 9, 
        keAllMed = 10, 
        keSelectedALL = 11,  // --SELECTED + ALL CLAIMS (any status)

        // The names that ClaimsApi (266) uses.
        Unsent_Paper = 12,
        Unsent_Med_Paper = 13,
        Unsent_Electronic = 14,
        SCHEDULED_PRIMARY_INSURANCE_CLAIMS = 15,
        SCHEDULED_SECONDARY_INSURANCE_CLAIMS = 16,
        SCHEDULED_AND_SENT_PRIMARY_INSURANCE_CLAIMS = 17
    }
}
