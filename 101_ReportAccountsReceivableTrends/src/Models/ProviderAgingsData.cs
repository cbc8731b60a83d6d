/*
 * Aging row for a single provider: the provider identifier, plus the four buckets and the total
 * formatted by the base class.
 */
namespace Report.AccountsReceivableTrends.Models
{
    public class ProviderAgingsData : AgingsData
    {
        public ProviderAgingsData()
        {
        }

        public ProviderAgingsData(string primaryProvider, decimal bucket0to30, decimal bucket31to60, decimal bucket61to90, decimal bucketOver90)
            : base(bucket0to30, bucket31to60, bucket61to90, bucketOver90)
        {
            Provider = primaryProvider;
        }

        public string Provider { get; set; }
    }
}
