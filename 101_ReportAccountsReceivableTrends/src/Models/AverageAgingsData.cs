/*
 * Aging row that adds a free-text label to the four buckets and the total built by the base
 * constructor.
 */
namespace Report.AccountsReceivableTrends.Models
{
    public class AverageAgingsData : AgingsData
    {
        public AverageAgingsData()
        {
        }

        public AverageAgingsData(decimal bucket0To30, decimal bucket31To60, decimal bucket61To90, decimal bucketOver90, string label)
            : base(bucket0To30, bucket31To60, bucket61To90, bucketOver90)
        {
            Label = label;
        }

        public string Label { get; set; }
    }
}
