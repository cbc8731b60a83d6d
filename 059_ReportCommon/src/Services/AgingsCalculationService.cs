/*
 * Computes aging results per provider and subject from transactions dated at or before an aging
 * date. The standard and extended entry points differ only in the AgingBucket they pass to the
 * shared Calculate, and their short overloads take the subject from PatientId. Calculate splits
 * the work into distinct provider and subject pairs and runs Agings.Calculate for each pair in
 * parallel, so the order of the returned results is not fixed. The month-end variant builds one
 * aging date per month through the injected date service, and it adds an empty result for any date
 * with nothing to report. AgingsForwardBalance turns a finished Agings back into an
 * initial-balance transaction.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rallato.Common.Helpers;

namespace Report.Common.Services
{
    public class AgingsCalculationService : IAgingsCalculationService
    {
        private readonly IDateService _dateService;

        /// <summary>
        /// Without an injected service, today comes from DateService, which is the machine's local
        /// date.
        /// </summary>
        public AgingsCalculationService()
        {
            _dateService = new DateService();
        }

        public AgingsCalculationService(IDateService dateService)
        {
            _dateService = dateService;
        }

        public IEnumerable<Agings> CalculateExtended(
            DateTime agingDate,
            IEnumerable<IAgingSourceTransaction> transactions)
        {
            return CalculateExtended(agingDate, transactions, t => t.PatientId);
        }

        public IEnumerable<Agings> CalculateExtended(
            DateTime agingDate,
            IEnumerable<IAgingSourceTransaction> transactions,
            Func<IAgingSourceTransaction, int> subjectIdGetter)
        {
            return Calculate(agingDate, transactions, subjectIdGetter, AgingBucket.From181);
        }

        public IEnumerable<Agings> CalculateStandard(
            DateTime agingDate,
            IEnumerable<IAgingSourceTransaction> transactions)
        {
            return CalculateStandard(agingDate, transactions, t => t.PatientId);
        }

        public IEnumerable<Agings> CalculateStandard(
            DateTime agingDate,
            IEnumerable<IAgingSourceTransaction> transactions,
            Func<IAgingSourceTransaction, int> subjectIdGetter)
        {
            return Calculate(agingDate, transactions, subjectIdGetter, AgingBucket.From91To120);
        }

        /// <summary>
        /// This assumes agings are monthly and calculated on month-end and explicitly ignores the day portion of the
        /// date range given.
        /// </summary>
        public IEnumerable<Agings> CalculateStandardForEachMonthEnd(
            (DateTime, DateTime) range,
            IEnumerable<IAgingSourceTransaction> transactions,
            Func<IAgingSourceTransaction, int> subjectIdGetter)
        {
            var result = new List<Agings>();

            var dates = GetAgingDatesForRange(range.Item1, range.Item2).ToList();
            foreach (var agingDate in dates)
            {
                // Each month-end run sees only transactions up to that date, so later entries
                // cannot leak into an earlier month.
                var transactionsForAging = transactions.Where(t => t.Date <= agingDate).ToList();
                var agingsForDate = CalculateStandard(agingDate, transactionsForAging, subjectIdGetter);
                result.AddRange(agingsForDate);
            }

            // A date that produced no provider and subject pair, such as a month before the first
            // transaction, still gets an Agings.Empty entry, so every generated date appears in
            // the result.
            result.AddRange(dates.Where(d => !result.Select(a => a.Date).Contains(d)).Select(a => Agings.Empty(a.Date)));
            return result;
        }

        private IEnumerable<Agings> Calculate(
            DateTime agingDate,
            IEnumerable<IAgingSourceTransaction> transactions,
            Func<IAgingSourceTransaction, int> subjectIdGetter,
            AgingBucket agingBucket)
        {
            var agings = new ConcurrentBag<Agings>();
            // Each distinct (ProviderId, subject) pair is one work item. Agings.Calculate gets the
            // full transaction list together with the pair, and the bag collects the results from
            // all threads.
            Parallel.ForEach(
                transactions.GroupBy(t => t.ProviderId)
                    .SelectMany(g => g.Select(p => (g.Key, subjectIdGetter.Invoke(p))))
                    .Distinct(),
                providerVsPatient =>
                {
                    agings.Add(Agings.Calculate(agingDate, transactions, providerVsPatient.Key, providerVsPatient.Item2, subjectIdGetter, agingBucket));
                    Task.Delay(TimeSpan.FromMilliseconds(10)).Wait();
                }
            );

            return agings.ToList();
        }

        private IEnumerable<DateTime> GetAgingDatesForRange(DateTime start, DateTime end)
        {
            var today = _dateService.GetToday();
            // One date per month up to today, with later months sharing today's date; a range inside
            // a single month yields just that month end, or today if it falls later.
            return start.EachMonthTo(end).Select(m =>
            {
                var aging = m.MonthEnd();
                // For a five-month range whose third month contains today, this gives the first
                // two month ends, then today for each of the remaining three months, and Distinct
                // reduces those to one entry.
                return aging > today ? today : aging;
            }).Distinct();
        }
    }

    /// <summary>
    /// Wraps a computed Agings as an initial-balance transaction for its provider and subject, with
    /// the subject stored as both PatientId and FamilyId.
    /// </summary>
    internal class AgingsForwardBalance : IAgingSourceTransaction, IAgingSourceInitialBalance
    {
        public AgingsForwardBalance(Agings agings)
        {
            this.Date = agings.Date;
            // Amount is the total across all buckets of the Agings.
            this.Amount = agings.Sum(a => a.Value);
            this.ProviderId = agings.ProviderId;
            this.PatientId = agings.SubjectId;
            this.IsInitialBalance = true;
            Bank0to30 = agings[AgingBucket.From0To30];
            Bank31to60 = agings[AgingBucket.From31To60];
            Bank61to90 = agings[AgingBucket.From61To90];
            // Every bucket whose enum value is at least From91To120 is folded into this one
            // figure.
            Bank91AndHigher = agings.Where(a => a.Key >= AgingBucket.From91To120).Sum(a => a.Value);
        }

        public DateTime Date { get; }
        public decimal Amount { get; }
        public string ProviderId { get; }
        public int PatientId { get; }
        public int FamilyId => PatientId;
        public bool IsInitialBalance { get; }
        public decimal Bank0to30 { get; }
        public decimal Bank31to60 { get; }
        public decimal Bank61to90 { get; }
        public decimal Bank91AndHigher { get; }
        /// <summary>
        /// This is explicitly implemented and never assigned, so it reads as false.
        /// </summary>
        bool IAgingSourceTransaction.IsOffsettingAdjustment { get; }
    }
}
