/*
 * Declares a claim status update that holds its claim status DTOs in Data.
 */
using ClaimsApi.Dto.ClaimStatus;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace ClaimsApi.Dto_Interfaces
{
    public interface IClaimStatusUpdateDto
    {
        List<ClaimStatusDto> Data { get; set; }
    }
}
