/*
 * Data access contract that reads one patient's pending continuing care entries and the continuing
 * care types, using a connection the caller supplies.
 */
using System.Collections.Generic;
using Rallato.ApptBook.API.Models;
using Rallato.Persist.Common;

namespace Rallato.ApptBook.API.Dao
{
    public interface IContinuingCarePendingDao
    {
        List<ContinuingCarePend> GetContinuingCareForPatient(IConnection connection, int patid);

        List<ContinuingCareType> GetContinuingCareTypes(IConnection connection);
    }
}
