/*
 * Carries two extra claim identifiers, both starting as empty strings rather than null.
 */
namespace ClaimsManager.Entities
{
    public class ClaimExtraIDsModel
    {
        public string ClaimControlNumber { get; set; } = string.Empty;
        public string PayerReferenceId { get; set; } = string.Empty;
        public ClaimExtraIDsModel() { }
    }
}
