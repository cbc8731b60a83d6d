/*
 * Loads every ERXProvInfoRecord and returns them as a list.
 */
using Rallato.PORep;
using System.Collections.Generic;

namespace Pelnero.Tracing.JobScheduler.Jobs.Interfaces
{
    public interface IErxProvInfoService
    {
        List<ERXProvInfoRecord> LoadAllRecords();
    }
}
