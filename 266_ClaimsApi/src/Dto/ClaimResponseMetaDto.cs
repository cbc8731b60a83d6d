/*
 * With no JsonProperty attribute, Json.NET binds correlationId by a case-insensitive name match.
 */
namespace ClaimsApi.Dto
{
    public class ClaimResponseMetaDto : IClaimResponseMetaDto
    {
        public string CorrelationId { get; set; }
    }
}
