/*
 * Hands a list of validated claims to a view. The presenter wraps the list in a view model and
 * passes it to the injected view's View method, then returns the same list instance to its caller.
 */
using System.Collections.Generic;
using ClaimsApi.Business_Interfaces;

namespace ClaimsApi.Business
{
    public class PreSubmissionClaimsViewModel
    {
        public List<ValidatePelneroClaim> ValidatedPelneroClaims { get; set; }
    }

    class PreSubmissionPresenter
    {
        private readonly IPreSubmissionView preSubmissionView;


        public PreSubmissionPresenter(IPreSubmissionView preSubmissionView)
        {
            this.preSubmissionView = preSubmissionView;
        }

        public List<ValidatePelneroClaim> View(List<ValidatePelneroClaim> validatedPelneroClaims)
        {

            preSubmissionView.View(BuildPreSubmissionViewMode(validatedPelneroClaims));
            // Returning the input reference unchanged lets the caller carry on with the same list
            // after the view has been shown.
            return validatedPelneroClaims;

        }

        private PreSubmissionClaimsViewModel BuildPreSubmissionViewMode(List<ValidatePelneroClaim> validatedPelneroClaims)
        {
            return new PreSubmissionClaimsViewModel
            {
                ValidatedPelneroClaims = validatedPelneroClaims
            };
        }
    }
}
