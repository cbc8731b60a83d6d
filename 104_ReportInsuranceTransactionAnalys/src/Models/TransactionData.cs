/*
 * One report line with a total sort order. CompareTo sorts by procedure date, then puts procedures
 * before payments before adjustments, then orders each kind by its own text fields, with provider
 * as the final tie-break. A line counts as a procedure when it is neither a payment nor an
 * adjustment; a line flagged as both is treated as a payment. Members marked XmlIgnore are left
 * out of XML serialization.
 */
using Rallato.Common.WinInvoke;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Report.InsuranceTransactionAnalysis.Models
{
    public class TransactionData : ClaimPartialData, IComparable<TransactionData>
    {
        public string Code { get; set; }
        public string Tooth { get; set; }
        public string Description { get; set; }
        public string ProcedureDateDisplay { get; set; }

        [XmlIgnore]
        public DateTime ProcedureDate { get; set; }
        public string Provider { get; set; }
        public bool IsActive { get; set; }
        [XmlIgnore]
        public bool IsPayment { get; set; }
        [XmlIgnore]
        public bool IsAdjustment { get; set; }

        public bool IsProcedure
        {
            get
            {
                return !IsPayment && !IsAdjustment;
            }
        }

        public int CompareTo(TransactionData other)
        {
            // The same reference returns 0; a null other sorts before this instance.
            if (this == other)
            {
                return 0;
            }

            if (other == null)
            {
                return 1;
            }

            var value = ProcedureDate.CompareTo(other.ProcedureDate);
            
            if (value != 0)
            {
                return value;
            }

            if (IsProcedure && !other.IsProcedure)
            {
                return -1;
            }

            if (!IsProcedure && other.IsProcedure)
            {
                return 1;
            }

            if (IsProcedure && other.IsProcedure)
            {
                return CompareProcedure(this, other);
            }

            // Neither line is a procedure here, so each is a payment or an adjustment, and
            // payments sort first.
            if (IsPayment && !other.IsPayment)
            {
                return -1;
            }

            if (!IsPayment && other.IsPayment)
            {
                return 1;
            }

            if (IsPayment && other.IsPayment)
            {
                return ComparePayments(this, other);
            }
            
            // Reached only when both lines are adjustments.
            return CompareAdjustments(this, other);
        }

        private protected static int CompareProcedure(TransactionData transaction1, TransactionData transaction2)
        {
            var value = String.Compare(transaction1.Code, transaction2.Code, StringComparison.OrdinalIgnoreCase);

            if (value != 0)
            {
                return value;
            }

            // Null tooth values compare as empty strings; provider decides only when code and
            // tooth are both equal.
            value = Shlwapi.NaturalCompare(transaction1.Tooth ?? String.Empty, transaction2.Tooth ?? String.Empty);

            return value == 0 ? String.Compare(transaction1.Provider, transaction2.Provider, StringComparison.OrdinalIgnoreCase) : value;
        }

        private protected static int ComparePayments(TransactionData transaction1, TransactionData transaction2)
        {
            var value = String.Compare(transaction1.Description, transaction2.Description, StringComparison.OrdinalIgnoreCase);

            return value == 0 ? String.Compare(transaction1.Provider, transaction2.Provider, StringComparison.OrdinalIgnoreCase) : value;
        }

        private protected static int CompareAdjustments(TransactionData transaction1, TransactionData transaction2)
        {
            // A leading + or - is dropped after trimming, so a charge and a credit with the same
            // text sort together and the provider decides: " -Fee" and "+Fee" both compare as
            // "Fee". An empty description gives '\0' from FirstOrDefault and is left as is.
            var firstDescToken = transaction1.Description.Trim();
            var firstDescSign = firstDescToken.FirstOrDefault();
            var secondDescToken = transaction2.Description.Trim();
            var secondDescSign = secondDescToken.FirstOrDefault();

            if (firstDescSign == '+' || firstDescSign == '-')
            {
                firstDescToken = firstDescToken.Substring(1);
            }

            if (secondDescSign == '+' || secondDescSign == '-')
            {
                secondDescToken = secondDescToken.Substring(1);
            }

            var value = String.Compare(firstDescToken, secondDescToken, StringComparison.OrdinalIgnoreCase);

            return value == 0 ? String.Compare(transaction1.Provider, transaction2.Provider, StringComparison.OrdinalIgnoreCase) : value;
        }
    }
}
