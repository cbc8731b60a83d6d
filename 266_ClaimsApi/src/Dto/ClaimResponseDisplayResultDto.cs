/*
 * Pairs a data-service response code with the message text to display.
 */
namespace ClaimsApi.Dto
{
    public class ClaimResponseDisplayResultDto : IClaimResponseDisplayResultDto
    {
        public ClaimDataServiceResponseCode StatusCode { get; set; }
        public string ResponseMessage { get; set; }
    }
}
