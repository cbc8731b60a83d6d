/*
 * Aging row whose buckets are shown as percentages instead of currency.
 */
namespace Report.AccountsReceivableTrends.Models
{
    public class PercentAgingsData : AverageAgingsData
    {
        public PercentAgingsData()
        {
        }

        public PercentAgingsData(decimal bucket0To30, decimal bucket31To60, decimal bucket61To90, decimal bucketOver90, string label)
            : base(bucket0To30, bucket31To60, bucket61To90, bucketOver90, label)
        {
            // The P format multiplies by 100, so the buckets are expected as fractions: 0.25 shows
            // as about 25 %.
            Bucket0To30 = Bucket0To30Value.ToString("P");
            Bucket31To60 = Bucket31To60Value.ToString("P");
            Bucket61To90 = Bucket61To90Value.ToString("P");
            BucketOver90 = BucketOver90Value.ToString("P");
            // The total is fixed at one hundred percent with no decimals, not formatted from the
            // summed value.
            ARBalance = 1.ToString("P0");
        }
    }
}
