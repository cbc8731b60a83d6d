/*
 * Holds one row of receivables aging: four buckets and their total, each kept both as a decimal
 * and as a currency string. The decimal properties carry XmlIgnore, so XML serialization writes
 * only the formatted strings, while the decimals stay available to code that works with the
 * numbers.
 */
using System.Xml.Serialization;

namespace Report.AccountsReceivableTrends.Models
{
    public abstract class AgingsData
    {
        protected AgingsData()
        {
        }

        protected AgingsData(decimal bucket0To30, decimal bucket31To60, decimal bucket61To90, decimal bucketOver90)
        {
            Bucket0To30 = bucket0To30.ToString("C");
            Bucket31To60 = bucket31To60.ToString("C");
            Bucket61To90 = bucket61To90.ToString("C");
            BucketOver90 = bucketOver90.ToString("C");

            // The balance is the sum of the four buckets, e.g. 100 + 50 + 25 + 0 gives 175, then
            // formatted with the current culture's currency format.
            ARBalanceValue = bucket0To30 + bucket31To60 + bucket61To90 + bucketOver90;
            Bucket0To30Value = bucket0To30;
            Bucket31To60Value = bucket31To60;
            Bucket61To90Value = bucket61To90;
            BucketOver90Value = bucketOver90;
            ARBalance = ARBalanceValue.ToString("C");
        }

        [XmlIgnore]
        public decimal Bucket0To30Value { get; set; }

        public string Bucket0To30 { get; set; }

        [XmlIgnore]
        public decimal Bucket31To60Value { get; set; }

        public string Bucket31To60 { get; set; }

        [XmlIgnore]
        public decimal Bucket61To90Value { get; set; }

        public string Bucket61To90 { get; set; }

        [XmlIgnore]
        public decimal BucketOver90Value { get; set; }

        public string BucketOver90 { get; set; }

        [XmlIgnore]
        public decimal ARBalanceValue { get; set; }

        public string ARBalance { get; set; }
    }
}
