/*
 * Contract for payment table storage over a caller-supplied IConnection. In-network and
 * out-of-network tables are addressed separately by a flag. A save takes the kept entries and the
 * deleted entries as two lists and returns a bool. A third call builds entries from a fee
 * schedule.
 */
using Rallato.Persist.Common;
using InsuranceCoverage.Models;

using System.Collections.Generic;

namespace InsuranceCoverage.Interfaces
{
    public interface IPaymentTableDao
    {
        List<PaymentTableEntry> LoadPaymentTableEntries( IConnection conn, int carrierId, bool isOutOfNetwork );

        bool SavePaymentTableEntries( IConnection conn,
                                      int carrierId,
                                      List<PaymentTableEntry> entries,
                                      List<PaymentTableEntry> deleted,
                                      bool isOutOfNetwork );
        List<PaymentTableEntry> MakePaymentTableEntriesFromFeeSchedule(IConnection con, int feeScheduleId, int applyCoverageForCarrierId);
    }
}
