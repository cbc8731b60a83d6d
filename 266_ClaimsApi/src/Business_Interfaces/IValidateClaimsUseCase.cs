/*
 * Declares the use case that checks a claims API DTO and returns a list of validated claims.
 */
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Dto;
using System.Collections.Generic;

namespace ClaimsApi.Business_Interfaces
{
    public interface IValidateClaimsUseCase
    {
        List<ValidatedClaim> Execute(ClaimsApi.Dto.ClaimApiDto claimApiDto);
    }
}
