/*
 * One patient transaction line, made of display strings and flags, with an ordering used to sort
 * lines. Lines are grouped by patient name. Within a patient, other lines come before payments and
 * adjustments, which are sorted by code and then by description with any leading sign removed.
 * Remaining ties fall to code and then to a natural comparison of tooth.
 */
using System;
using System.Linq;

namespace Report.DailyProviderTransactions.Models
{
    public class PatientTransaction : IComparable<PatientTransaction>
    {
        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// Chains to the named constructor, so PatientFullName starts as an empty string rather
        /// than null.
        /// </summary>
        public PatientTransaction() : this(string.Empty)
        { }

        public PatientTransaction(string name)
        {
            PatientFullName = name;
        }

        public bool IsActive { get; set; }
        public bool IsDifficult { get; set; }
        public string PatientFullName { get; set; }
        public string Phone { get; set; }
        public byte? BillingType { get; set; }
        public string Tooth { get; set; }
        public string Code { get; set; }
        public bool OffsettingAdjustment { get; set; }
        public string Charges { get; set; }
        public string Credits { get; set; }
        public bool IsLateCharge { get; set; }
        public bool IsFinanceCharge { get; set; }
        public bool IsPayment { get; set; }
        public bool IsAdjustment { get; set; }

        public int CompareTo(PatientTransaction other)
        {
            if(ReferenceEquals(this, other))
                return 0;

            if(other == null)
                return 1;

            var result = string.Compare(PatientFullName, other.PatientFullName, StringComparison.OrdinalIgnoreCase);
            if(result != 0)
                return result;

            // The two ComparePaymentAdjustment calls place the two kinds of line. If only this
            // line is a payment or adjustment, the first call returns 1 and puts it after other.
            // If only other is one, the swapped call returns -1 and puts this first. If neither
            // is, both calls return 0.
            result = ComparePaymentAdjustment(this, other);
            if(result != 0)
                return result;

            result = ComparePaymentAdjustment(other, this, -1);
            if(result != 0)
                return result;

            result = string.Compare(Code, other.Code, StringComparison.OrdinalIgnoreCase);
            // A null tooth is compared as an empty string, so a line without a tooth ties with one
            // whose tooth is empty.
            return result == 0 ? Rallato.Common.WinInvoke.Shlwapi.NaturalCompare(Tooth ?? "", other.Tooth ?? "") : result;
        }

        /// <summary>
        /// Returns 0 when transaction1 is neither a payment nor an adjustment. Returns the supplied
        /// default when only transaction2 is neither. Otherwise it compares code and then
        /// description.
        /// </summary>
        private static int ComparePaymentAdjustment(PatientTransaction transaction1, PatientTransaction transaction2,
            int defaultSecondNonPaymentAdjustment = 1)
        {
            if(!transaction1.IsAdjustment && !transaction1.IsPayment)
                return 0;

            if(!transaction2.IsAdjustment && !transaction2.IsPayment)
                return defaultSecondNonPaymentAdjustment;

            var result = string.Compare(transaction1.Code, transaction2.Code, StringComparison.OrdinalIgnoreCase);
            if(result != 0)
                return result;

            // Descriptions are trimmed and one leading '+' or '-' is dropped. So "+Cash" and
            // "-Cash" tie, and " Check" sorts after "+Cash".
            var description1 = transaction1.Description.Trim();
            var firstChar1 = description1.FirstOrDefault();

            var description2 = transaction2.Description.Trim();
            var firstChar2 = description2.FirstOrDefault();

            if(firstChar1 == '+' || firstChar1 == '-')
                description1 = description1.Substring(1);

            if(firstChar2 == '+' || firstChar2 == '-')
                description2 = description2.Substring(1);

            return string.Compare(description1, description2, StringComparison.OrdinalIgnoreCase);
        }
    }
}
