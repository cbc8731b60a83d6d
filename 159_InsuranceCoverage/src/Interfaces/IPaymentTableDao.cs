/*
 * Loads payment tables by id and replaces a carrier's entries over a caller-supplied connection.
 * Delete and insert return bools, and new table ids come from GetNextPaymentTableId.
 */
using Rallato.Persist.Common;
using InsuranceCoverage.Models;
using System.Collections.Generic;

namespace InsuranceCoverage.Interfaces
{
    public interface IPaymentTableDao
    {
        List<InsurancePayment> LoadInsurancePaymentTable(IConnection connection, int paymentTableId);

        bool DeleteExistingInsurancePaymentTableEntries(IConnection connection, int carrierId, bool isOutOfNetwork);

        /// <summary>
        /// Insert takes both the carrier id and the payment table id that the entries belong to.
        /// </summary>
        bool InsertNewInsurancePaymentTableEntries(IConnection connection, int carrierId, int paymentTableId,
            List<InsurancePayment> inPayments);

        int GetNextPaymentTableId(IConnection connection);

        void DeleteOutOfNetworkPaymentTableById(IConnection connection, int carrierId);
    }
}
