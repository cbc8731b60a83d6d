/*
 * Declares a service data batch: claim status entries, the URLs to acknowledge, a data type string
 * and a version.
 */
using ClaimsApi.Dto;
using ClaimsApi.Dto.ClaimStatus;
using System;
using System.Collections.Generic;

namespace ClaimsApi.Dto_Interfaces
{
    public interface IServiceDataDto
    {
        List<string> AcknowledgeUrls { get; set; }

        List<ClaimStatusDto> Data { get; set; }

        string ServiceDataType { get; set; }

        string Version { get; set; }
    }
}
