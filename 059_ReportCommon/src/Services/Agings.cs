/*
 * Builds an aging summary: a map from each bucket, up to a chosen finale bucket, to an amount
 * owed. Calculate first keeps only one provider's and one subject's transactions, and splits
 * initial-balance records into one dated entry per bucket. It then sums positive amounts into
 * buckets by date window around the aging date. After that it spends pooled ordinary credits from
 * the highest bucket down, and offsetting credits from the bucket their own date falls in. The
 * three steps must run in that order, because the credit steps read and overwrite the sums the
 * first step writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Helpers;

namespace Report.Common.Services
{
    public class Agings : Dictionary<AgingBucket, decimal>
    {
        /// <summary>
        /// Highest bucket kept; later enum members are left out, and GetPeriod replaces this
        /// bucket's To with int.MinValue.
        /// </summary>
        private readonly AgingBucket _finaleBucket;

        private Agings(DateTime agingDate, IEnumerable<IAgingSourceTransaction> transactions,
            string providerId, int subjectId, AgingBucket finaleBucket)
        {
            Date = agingDate;
            // Copied into a list once, so the lazy Union from PrepareTransactions is not re-run on
            // each of the many enumerations below.
            Transactions = new List<IAgingSourceTransaction>(transactions).AsReadOnly();
            ProviderId = providerId;
            SubjectId = subjectId;
            _finaleBucket = finaleBucket;
        }

        public static Agings Empty(DateTime agingDate)
        {
            return Empty(agingDate, string.Empty, 0);
        }

        public static Agings Empty(DateTime agingDate, string providerId, int subjectId)
        {
            // Uses the highest enum value as the finale, so every bucket is present with a zero
            // amount.
            var emptyAgings = new Agings(agingDate, Enumerable.Empty<IAgingSourceTransaction>(), providerId, subjectId, Enum.GetValues(typeof(AgingBucket)).Cast<AgingBucket>().Max());
            emptyAgings.GetAvaliableBuckets().ForEach(b => emptyAgings.Add(b, 0m));
            return emptyAgings;
        }

        public static Agings Calculate(DateTime agingDate, IEnumerable<IAgingSourceTransaction> transactions, string providerId, int patientId)
        {
            // Matches on PatientId and stops at From91To120.
            return Calculate(agingDate, transactions, providerId, patientId, t => t.PatientId, AgingBucket.From91To120);
        }

        public static Agings Calculate(DateTime agingDate, IEnumerable<IAgingSourceTransaction> transactions, string providerId, int patientId, AgingBucket finaleBucket)
        {
            return Calculate(agingDate, transactions, providerId, patientId, t => t.PatientId, finaleBucket);
        }

        /// <summary>
        /// subjectIdGetter picks which id of a transaction must equal subjectId, such as PatientId
        /// or FamilyId.
        /// </summary>
        public static Agings Calculate(DateTime agingDate, IEnumerable<IAgingSourceTransaction> transactions, string providerId, int subjectId, Func<IAgingSourceTransaction, int> subjectIdGetter, AgingBucket finaleBucket)
        {
            var actualTransactions = PrepareTransactions(transactions, providerId, subjectId, subjectIdGetter);
            var agings = new Agings(agingDate, actualTransactions, providerId, subjectId, finaleBucket);
            agings.CalculateChargeAgings();
            agings.ApplyCreditAmount();
            agings.ApplyCreditOffsetingAdjustments();
            return agings;
        }

        private static IEnumerable<IAgingSourceTransaction> PrepareTransactions(IEnumerable<IAgingSourceTransaction> transactions, string providerId, int subjectId, Func<IAgingSourceTransaction, int> subjectIdGetter)
        {
            var filetedTransactions = transactions
                .Where(t => t.ProviderId == providerId)
                .Where(t => subjectIdGetter(t) == subjectId)
                .ToList();
            // Only records that are IAgingSourceInitialBalance and have IsInitialBalance set are
            // split; the rest pass through as ordinary transactions.
            var initialBalances = filetedTransactions.OfType<IAgingSourceInitialBalance>().Where(ib => ib.IsInitialBalance).ToList();

            // Each initial balance becomes four entries, one per bank amount; the 91-and-higher
            // bank maps to From91To120 even when the finale bucket is later. The source record is
            // then left out so its total is not counted twice, and Union drops repeats by the
            // items' default equality.
            return initialBalances
                .SelectMany(ib => new[]
                {
                    new AgingInitialBalanceBacket(ib as IAgingSourceTransaction, ib.Bank0to30, AgingBucket.From0To30),
                    new AgingInitialBalanceBacket(ib as IAgingSourceTransaction, ib.Bank31to60, AgingBucket.From31To60),
                    new AgingInitialBalanceBacket(ib as IAgingSourceTransaction, ib.Bank61to90, AgingBucket.From61To90),
                    new AgingInitialBalanceBacket(ib as IAgingSourceTransaction, ib.Bank91AndHigher, AgingBucket.From91To120),
                })
                .Union(
                    filetedTransactions
                    .Where(t => !initialBalances.Contains(t as IAgingSourceInitialBalance)));
        }

        public DateTime Date { get; }

        public IEnumerable<IAgingSourceTransaction> Transactions { get; }

        public string ProviderId { get; }

        public int SubjectId { get; }

        public IEnumerable<AgingBucket> GetAvaliableBuckets()
        {
            return
                from b in Enum.GetValues(typeof(AgingBucket)).Cast<AgingBucket>()
                where b <= _finaleBucket
                select b;
        }

        public (int From, int To) GetPeriod(AgingBucket bucket)
        {
            return GetPeriod(bucket, _finaleBucket);
        }

        /// <summary>
        /// From and To come from the BucketPeriodAttribute on the enum member; for the finale
        /// bucket To becomes int.MinValue, which is passed to AddDaysOrMinValue as the oldest
        /// bound.
        /// </summary>
        public static (int From, int To) GetPeriod(AgingBucket bucket, AgingBucket finaleBucket)
        {
            var attribute = AttributeHelpers.GetMemberAttribute<BucketPeriodAttribute>(bucket,
                                Enum.GetName(typeof(AgingBucket), bucket));
            return (attribute.From, (bucket == finaleBucket) ? int.MinValue : attribute.To);
        }

        /// <summary>
        /// Each bucket gets the sum of positive amounts dated from Date plus To through Date plus
        /// From, both ends inclusive, while negative amounts wait for the credit steps. Every
        /// available bucket is written, which the credit steps rely on when they index
        /// this[bucket].
        /// </summary>
        private void CalculateChargeAgings()
        {
            foreach (var bucket in GetAvaliableBuckets())
            {
                var (from, to) = GetPeriod(bucket);

                this[bucket] =
                        (from t in Transactions
                         where t.Amount > 0m
                         where t.Date <= Date.AddDaysOrMaxValue(@from)
                         where t.Date >= Date.AddDaysOrMinValue(to)
                         select t.Amount).Sum();
            }
        }

        private void ApplyCreditAmount()
        {
            // Ordinary credits are pooled whatever their date and applied starting at the finale
            // bucket.
            var creditAmount =
                (from t in Transactions
                 where t.Amount < decimal.Zero
                 where t.IsOffsettingAdjustment == false
                 select t.Amount)
                .Sum();

            ApplyCreditAmount(creditAmount, GetAvaliableBuckets().Last());
        }

        /// <summary>
        /// Walks buckets with a positive balance from highest to lowest, starting at startBucket,
        /// adding the running credit to each. Buckets other than the first are floored at zero, and
        /// the walk stops once the total is no longer negative. The first bucket is always
        /// appended, so leftover credit lands there and may make it negative. Example: buckets 100,
        /// 50, 0, 20 from lowest to highest with credit -90 give 20-90=-70 then 0, 50-70=-20 then
        /// 0, 100-20=80, then stop.
        /// </summary>
        private void ApplyCreditAmount(decimal creditAmount, AgingBucket startBucket)
        {
            var first = GetAvaliableBuckets().First();

            var buckets =
                (from a in this.OrderByDescending(kv => kv.Key)
                 where a.Key <= startBucket
                 where a.Value > decimal.Zero
                 select a.Key).Union(new[] { first });
            foreach (var bucket in buckets)
            {
                creditAmount = this[bucket] + creditAmount;
                this[bucket] = (bucket == first) ? creditAmount : Math.Max(creditAmount, 0);
                if (creditAmount >= 0)
                    break;
            }
        }

        /// <summary>
        /// Offsetting credits are not pooled: each one counts toward the bucket whose window (the
        /// same one used for charges) holds its date. It is applied from that bucket downward, so
        /// it never reduces a higher bucket.
        /// </summary>
        private void ApplyCreditOffsetingAdjustments()
        {
            var source =
                (from t in Transactions
                 where t.Amount < decimal.Zero
                 where t.IsOffsettingAdjustment
                 select t).ToList();

            foreach (var bucket in GetAvaliableBuckets())
            {
                var period = GetPeriod(bucket);

                var creditAmount =
                    (from t in source
                     where t.Date <= Date.AddDaysOrMaxValue(period.From)
                     where t.Date >= Date.AddDaysOrMinValue(period.To)
                     select t.Amount).Sum();

                // A bucket with no offsetting credits passes zero, which leaves every balance
                // unchanged.
                ApplyCreditAmount(creditAmount, bucket);
            }
        }
    }
}
