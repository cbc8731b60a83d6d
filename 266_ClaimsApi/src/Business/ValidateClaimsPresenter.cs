/*
 * Converts a ClaimApiDto into ValidatePelneroClaim objects, one per entry in Claims and in the
 * same order. View wraps that list in a new ValidateClaimsViewModel and returns whatever the view
 * passed to the second constructor produces from it. Present returns the list directly and never
 * touches the view, so it also works after the parameterless constructor.
 */
using System.Collections.Generic;
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dto;
using ClaimsApi.Interface;
using ClaimsApi.Interfaces;

//Presenter is responsible for front end

namespace ClaimsApi.Business
{
    /// <summary>
    /// Turns the claims DTO into one ValidatePelneroClaim per claim, either handing them to a view
    /// or returning them directly.
    /// </summary>
    internal class ValidateClaimsPresenter
    {
        private IValidateClaimsView validateClaimsView;

        public ValidateClaimsPresenter()
        {
        }

        public ValidateClaimsPresenter(IValidateClaimsView validateClaimsView)
        {
            this.validateClaimsView = validateClaimsView;
        }

        /// <summary>
        /// A null DTO returns an empty list before the view is consulted.
        /// </summary>
        internal List<ValidatedClaim> View(ClaimApiDto claimApiDto)
        {
            if (claimApiDto == null)
                return new List<ValidatedClaim>();

            var validateClaimsViewModel = BuildViewModel(claimApiDto);

            if (validateClaimsViewModel == null)
                return new List<ValidatedClaim>();

            return validateClaimsView.View(validateClaimsViewModel);
        }

        private ValidateClaimsViewModel BuildViewModel(ClaimApiDto claimApiDto)
        {
            ValidateClaimsViewModel validateClaimsViewModel = new ValidateClaimsViewModel();

            List<ValidatePelneroClaim> validatePelneroClaims = BuildValidatePelneroClaims(claimApiDto);

            validateClaimsViewModel.ValidatePelneroClaims = validatePelneroClaims;

            return validateClaimsViewModel;
        }

        /// <summary>
        /// Wraps each IPelneroClaimDto with the ValidatePelneroClaim constructor, so an empty
        /// Claims list gives an empty result.
        /// </summary>
        private static List<ValidatePelneroClaim> BuildValidatePelneroClaims(ClaimApiDto claimApiDto)
        {
            List<ValidatePelneroClaim> validatePelneroClaims = new List<ValidatePelneroClaim>();
            foreach (IPelneroClaimDto pelneroClaimDto in claimApiDto.Claims)
            {
                validatePelneroClaims.Add(new ValidatePelneroClaim(pelneroClaimDto));
            }
            return validatePelneroClaims;
        }

        /// <summary>
        /// Lets the view model rebuild its list without going through a view.
        /// </summary>
        public List<ValidatePelneroClaim> Present(ClaimApiDto claimApiDto) => BuildValidatePelneroClaims(claimApiDto);
    }
}
