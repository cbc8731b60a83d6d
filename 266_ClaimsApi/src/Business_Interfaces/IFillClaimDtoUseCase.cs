/*
 * Declares the use case that turns a list of claim and attachment ids into one claims API DTO.
 */
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Interface;
using System.Collections.Generic;

namespace ClaimsApi.Business_Interfaces
{
    public interface IFillClaimDtoUseCase
    {
        ClaimsApi.Dto.ClaimApiDto Execute(List<IClaimAndAttachmentId> claimAndAttachmentIds);
    }
}
