/*
 * Declares the result codes and response contracts for claim exchange with a service. They cover
 * response data, errors and warnings, metadata, a bearer token shape and the outcome codes of a
 * claim submission.
 */
using Rallato.Common.Claims;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ClaimsApi.Dto
{
    /// <summary>
    /// Starts at 1, so a default value of 0 matches neither member.
    /// </summary>
    public enum ClaimDataServiceResponseCode
    {
        Success = 1,
        Fail = 2
    }

    public interface IClaimResponseDataDto
    {
        string ClaimState { get; set; }

        string ReceivedTime { get; set; }

        string StatusSource { get; set; }

        string SubmitterClaimId { get; set; }
         
    }

    public interface IClaimResponseDisplayResultDto
    {
        string ResponseMessage { get; set; }
        ClaimDataServiceResponseCode StatusCode { get; set; }
    }

    /// <summary>
    /// Errors and Warnings share ClaimResponseErrorDto, and StatusCode here is a plain int, not
    /// ClaimDataServiceResponseCode.
    /// </summary>
    public interface IClaimResponseDto
    {
        List<ClaimResponseDataDto> Data { get; set; }
        List<ClaimResponseErrorDto> Errors { get; set; }
        ClaimResponseMetaDto Meta { get; set; }

        int StatusCode { get; set; }

        List<ClaimResponseErrorDto> Warnings { get; set; }
    }

    public interface IClaimResponseErrorDto
    {
        string Code { get; set; }
        string Description { get; set; }
        string Source { get; set; }
        string Title { get; set; }
    }

    public interface IClaimResponseMetaDto
    {
        string CorrelationId { get; set; }
    }

    public interface IJwtDto
    {
        string AccessToken { get; set; }
        string TokenType { get; set; }
    }

    /// <summary>
    /// Success, AccountError and ServerError hold the HTTP numbers 200, 403 and 500, so casting
    /// those status codes yields these members. The lowercase success alias also equals 200, and
    /// Enum.ToString does not guarantee which of two names that share a value it returns.
    /// </summary>
    public enum SubmitClaimsResponses
    {
        Unknown = 0,
        Canceled = 1,
        NothingToSend = 2,
        Success = 200,
        ServerError = 500,
        AccountError = 403,
        MissingInformation = 4000,
        DataErrors = 4001,
        SetupError = 4010,
        InvalidCredentials = 4011,
        // the name that SubmitClaimsForComparison (208) uses
        success = Success
    }
}
