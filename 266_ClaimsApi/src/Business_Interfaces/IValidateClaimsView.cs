/*
 * Declares the validation view, which shows its model and hands back the list of validated claims.
 */
using ClaimsApi.Business;
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Dto;
using System.Collections.Generic;

namespace ClaimsApi.Business_Interfaces
{
    public interface IValidateClaimsView
    {
        List<ValidatedClaim> View(ValidateClaimsViewModel validateCliamsViewModel);
    }
}
