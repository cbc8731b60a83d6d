/*
 * Loads the pay plan records for a patient, each with a settable guarantor id that is written back
 * through Update.
 */
using System.Collections.Generic;
using Rallato.Persist.Common;

namespace FamilyEdit.Data
{
    public interface IPayPlanRecordDao
    {
        int GuarId { get; set; }

        List<IPayPlanRecordDao> GetPayPlanRecords(int patId, IConnection con);

        bool Update(IConnection con);
    }
}
