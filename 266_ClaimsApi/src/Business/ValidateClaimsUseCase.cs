/*
 * Runs claim validation for one request: each call builds a fresh presenter around the injected
 * view and returns its validated claims, which is an empty list when the request is null.
 */
using System.Collections.Generic;
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dto;

namespace ClaimsApi.Business
{
    public class ValidateClaimsUseCase : IValidateClaimsUseCase
    {
        private readonly IValidateClaimsView validateClaimsView;

        public ValidateClaimsUseCase(IValidateClaimsView validateClaimsView)
        {
            this.validateClaimsView = validateClaimsView;
        }

        public List<ValidatedClaim> Execute(ClaimApiDto claimApiDto)
        {
            var presenter = new ValidateClaimsPresenter(validateClaimsView);

            var validatedClaims = presenter.View(claimApiDto);

            return validatedClaims;
        }
    }
}
