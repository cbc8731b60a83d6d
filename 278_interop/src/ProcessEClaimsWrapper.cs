/*
 * Submits electronic claims through the claims API and turns its boolean results into 1 for
 * success and 0 for failure. Each call first initializes the claims API IoC container.
 */
using ClaimsApi;


public class ProcessEClaimsWrapper
	{
		public int SendEClaims(int claimTypeSelection)
		{
            bool TRUE = true;
		    int retv = 0;

            Pelnero.Common.Main.IocContainerClaimsApi.Initialize();
            Claims_Processor claimsProcessor = new Claims_Processor();
		    bool success = claimsProcessor.SubmitClaims(claimTypeSelection);
		    if (success == TRUE)
		    {
		        retv = 1;
		    }

		    return retv;
		}

    public int SendEClaimForComparison(int claimId)
        {
            bool TRUE = true;
            int retv = 0;
            Pelnero.Common.Main.IocContainerClaimsApi.Initialize();
            
            // Builds the comparison controller from its factory and submits only the one claim id.
            bool success = SubmitClaimsForComparison.SubmitClaimsForComparisonController.Factory.Make().ExecuteForComparison(claimId);
            if (success == TRUE)
            {
                retv = 1;
            }

            return retv;
        }


	}
