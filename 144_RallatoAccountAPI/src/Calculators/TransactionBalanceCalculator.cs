/*
 * Sums ledger transaction amounts into balances for a single patient, a whole family, each
 * provider, or each patient and provider pair. Only Completed and Financial entries count, and a
 * down payment with ProcLogOrder zero is never counted. Per-provider variants collect the distinct
 * non-blank provider ids and rerun the plain sum on each provider's subset, so entries with a
 * blank provider id add to no provider total. CalculateByPatientsAndProviders first builds one row
 * per patient and provider, then folds family-level entries (financial, with no linked patient)
 * into the guarantor's own row for the same provider, adding a row when none exists.
 */
using Rallato.Common.Finance;
using Rallato.Common.Progress;
using System.Collections.Generic;
using System.Linq;

namespace Rallato.AccountAPI.Calculators
{
    /// <summary>
    /// One balance row; the guarantor rows added for family-level entries use the guarantor id as
    /// both GuarantorId and PatientId.
    /// </summary>
    public class BalanceInfo
    {
        public BalanceInfo(int guarantorId, int patientId, string providerId, decimal amount)
        {
            GuarantorId = guarantorId;
            PatientId = patientId;
            ProviderId = providerId;
            Amount = amount;
        }
        public int GuarantorId { get; set; }
        public int PatientId { get; set; }
        public string ProviderId { get; set; }
        public decimal Amount { get; set; }
    }

    public static class TransactionBalanceCalculator
    {
        public static decimal CalculateForPatient(IEnumerable<ITransactionEntry> transactions, int patientId)
        {
            decimal totalBalance = 0;

            // A Financial entry counts only if three conditions hold. An insurance entry must have
            // PatientId equal to this patient. Any other class must have LinkedToPatientID equal
            // to this patient. A down payment must not have ProcLogOrder 0. A Completed entry
            // counts whenever its PatientId matches. For patient 5, an insurance payment with
            // PatientId 5 counts, while a non-insurance financial entry with PatientId 5 but
            // LinkedToPatientID 0 does not.
            foreach (var transaction in transactions)
            {
                if (transaction.ChartStatus == EChartStatus.Financial)
                {
                    // Check if the patient is not an insurance payment from another patient
                    if ((transaction.ProcLogClass != EProcLogClass.Insurance || transaction.PatientId == patientId)
                        && (transaction.ProcLogClass == EProcLogClass.Insurance || transaction.LinkedToPatientID == patientId)
                        && (transaction.ProcLogClass != EProcLogClass.DownPayment || transaction.ProcLogOrder != 0))
                    { 
                        totalBalance += transaction.Amount;
                    }
                }
                else if (transaction.ChartStatus == EChartStatus.Completed && transaction.PatientId == patientId)
                {
                    totalBalance += transaction.Amount;
                }
            }

            return totalBalance;
        }

        public static IDictionary<string, decimal> CalculateForPatientByProvider(IEnumerable<ITransactionEntry> transactions, int patientId)
        {
            var balanceByProvider = new Dictionary<string, decimal>();
            // The query is deferred, so each provider pass below enumerates transactions again.
            // Distinct keeps the Dictionary.Add calls from ever seeing a duplicate key.
            var providerIds = transactions.Where(t => !string.IsNullOrWhiteSpace(t.ProviderId)).Select(t => t.ProviderId).Distinct();

            foreach (var providerId in providerIds)
            {
                var balance = CalculateForPatient(transactions.Where(t => t.ProviderId == providerId), patientId);
                balanceByProvider.Add(providerId, balance);
            }
            return balanceByProvider;
        }

        public static decimal CalculateForFamily(IEnumerable<ITransactionEntry> transactions)
        {
            // This overload leaves insurance payments out of the family total.
            return CalculateForFamily(transactions, false);
        }

        /// <summary>
        /// Calculate balance for entries. Returns a total balance without any allocation.
        /// Only financial and patient ledger entries are counted.
        /// </summary>
        /// <param name="transactions">Transactions entries which need to be calculated</param>
        /// <returns>Total balance without any allocations.</returns>
        public static decimal CalculateForFamily(IEnumerable<ITransactionEntry> transactions, bool includeInsurancePayments)
        {
            decimal totalBalance = 0;

            foreach (var transaction in transactions)
            {
                // Patient ids are ignored here: every Completed entry counts, and every Financial
                // entry passes unless it is excluded insurance or a down payment with ProcLogOrder
                // 0.
                if (transaction.ChartStatus == EChartStatus.Financial)
                {
                    if ((includeInsurancePayments || transaction.ProcLogClass != EProcLogClass.Insurance)
                        && (transaction.ProcLogClass != EProcLogClass.DownPayment || transaction.ProcLogOrder != 0))
                    {
                        totalBalance += transaction.Amount;
                    }
                }
                else if (transaction.ChartStatus == EChartStatus.Completed)
                {
                    totalBalance += transaction.Amount;
                }
            }

            return totalBalance;
        }

        public static IDictionary<string, decimal> CalculateForFamilyByProvider(IEnumerable<ITransactionEntry> transactions)
        {
            return CalculateForFamilyByProvider(transactions, false);
        }

        public static IDictionary<string, decimal> CalculateForFamilyByProvider(IEnumerable<ITransactionEntry> transactions, bool includeInsurancePayments)
        {
            var balanceByProvider = new Dictionary<string, decimal>();
            var providerIds = transactions.Where(t => !string.IsNullOrWhiteSpace(t.ProviderId)).Select(t => t.ProviderId).Distinct();

            foreach (var providerId in providerIds)
            {
                var balance = CalculateForFamily(transactions.Where(t => t.ProviderId == providerId), includeInsurancePayments);
                balanceByProvider.Add(providerId, balance);
            }
            return balanceByProvider;
        }

        public static IEnumerable<BalanceInfo> CalculateByPatientsAndProviders(IEnumerable<ITransactionEntry> transactions)
        {
            var balances = new List<BalanceInfo>();
            // A financial entry linked to a patient is assigned to the linked patient; every other
            // entry is assigned to its PatientId.
            var patientIds = transactions.Select(GetPatientId).Distinct();
            foreach (var patientId in patientIds)
            {
                // The row's guarantor comes from this patient's first qualifying entry. A patient
                // with no qualifying entry gets no rows, even though GetPatientId listed them. The
                // per-provider balance is computed from the full transaction list.
                var firstPatientTransaction = transactions.FirstOrDefault(t => IsPatientFinancialTransaction(t, patientId));
                if (firstPatientTransaction != null)
                {
                    var patientBalances = CalculateForPatientByProvider(transactions, patientId);
                    foreach (var patientBalance in patientBalances)
                    {
                        balances.Add(new BalanceInfo(firstPatientTransaction.GuarantorId, patientId, patientBalance.Key, patientBalance.Value));
                    }
                }
            }

            // Family-level entries are financial ones with LinkedToPatientID 0, grouped by
            // guarantor. Their totals exclude insurance payments through the one-argument
            // CalculateForFamily.
            var guarantors = transactions.Where(IsFamilyFinancialTransaction).GroupBy(t => t.GuarantorId).Distinct();
            foreach (var guarantorApportionments in guarantors)
            {
                var guarantorId = guarantorApportionments.Key;
                var providerIds = guarantorApportionments.Select(t => t.ProviderId).Distinct();
                foreach (var providerId in providerIds)
                {
                    var balance = CalculateForFamily(guarantorApportionments.Where(t => t.ProviderId == providerId));
                    // Merge example: guarantor 7 already has a row for provider "A" of 50, and
                    // family entries for "A" total -20, so that row becomes 30. Without an
                    // existing row, a new row (7, 7, "A", -20) is added.
                    var balanceInfo = balances.FirstOrDefault(b => b.PatientId == guarantorId && b.ProviderId == providerId);
                    if (balanceInfo != null)
                    {
                        balanceInfo.Amount = balanceInfo.Amount + balance;
                    }
                    else
                    {
                        balances.Add(new BalanceInfo(guarantorId, guarantorId, providerId, balance));
                    }
                }
            }

            return balances;
        }

        private static bool IsFamilyFinancialTransaction(ITransactionEntry transaction)
        {
            return transaction.ChartStatus == EChartStatus.Financial && transaction.LinkedToPatientID == 0;
        }

        /// <summary>
        /// A linked financial entry belongs only to its linked patient. An assignment-of-benefits
        /// entry belongs to a patient only when that patient is both its PatientId and its
        /// GuarantorId. Anything else goes by PatientId.
        /// </summary>
        private static bool IsPatientFinancialTransaction(ITransactionEntry transaction, int patientId)
        {
            // If it is a patient level entry, LinkedPatientId or PatientId
            if (transaction.ChartStatus == EChartStatus.Financial && transaction.LinkedToPatientID != 0)
            {
                return transaction.LinkedToPatientID == patientId;
            }

            // If it is an assignment of benefits entry, it means payments were received from guarantor and assigned to patients.
            // Only put the amount in guarantor's account(PatientId == patientId) when PatientId == GuarantorId.
            // Otherwise, the guarantor's account should not have this entry and only the corresponding patients have.
            if (transaction.ProcLogClass == EProcLogClass.AssignmentOfBenefits)
            {
                // For patient 3, an entry with PatientId 3 and GuarantorId 3 qualifies, while
                // PatientId 3 with GuarantorId 9 does not.
                return transaction.PatientId == patientId && transaction.GuarantorId == patientId;
            }

            return transaction.PatientId == patientId;
        }

        private static int GetPatientId(ITransactionEntry transaction)
        {
            // If pt-pt transaction put it on the linked patient
            if (transaction.ChartStatus == EChartStatus.Financial && transaction.LinkedToPatientID != 0)
            {
                return transaction.LinkedToPatientID;
            }

            return transaction.PatientId;
        }
    }
}
