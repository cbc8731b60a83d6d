/*
 * Declares a fee lookup by procedure code id and fee number, and a call to clear its fee schedule
 * tuples.
 */
using Rallato.Persist.Common;

namespace ClaimsApi.Dao_Interfaces
{
    public interface IFeeScheduleDao
    {
        decimal GetFeeSchedule(int ProcCodeID, short FeeNumber, IConnection connection);
        void ClearFeeScheduleTuples();
    }
}
