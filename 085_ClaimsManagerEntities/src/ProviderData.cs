/*
 * Groups a provider's id, NPI, TIN and name as plain strings.
 */
namespace ClaimsManager.Entities
{
    public class ProviderData
    {
        public string ProviderId { get; set; }
        public string NPI { get; set; }
        public string TIN { get; set; }
        public string Name { get; set; }
    }
}
