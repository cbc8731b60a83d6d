/*
 * Pairs a provider id with a decimal balance; the one-argument constructor sets only the id and
 * leaves Balance at zero.
 */
namespace FamilyEdit.DTO
{
    public class ProviderBalanceDto
    {
        public string ProviderId { get; set; }

        public decimal Balance { get; set; }

        public ProviderBalanceDto()
        {
        }

        public ProviderBalanceDto(string providerId)
        {
            this.ProviderId = providerId;
        }
    }
}
