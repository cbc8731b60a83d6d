/*
 * Loads every row of admin.erxprovinfo as ERXProvInfoRecord objects, through a new connection from
 * Manager on each call. The email-trends job relies on getting the whole table so it can compare
 * addresses across records.
 */
using System.Collections.Generic;
using Rallato.Persist.Core;
using Rallato.PORep;
using Pelnero.Tracing.JobScheduler.Jobs.Interfaces;

namespace Pelnero.Tracing.JobScheduler.Jobs
{
    public class ErxProvInfoService : IErxProvInfoService
    {
        private const string SelectErxProvInfoQuery = @"SELECT * FROM admin.erxprovinfo";

        public List<ERXProvInfoRecord> LoadAllRecords()
        {
            var result = Manager
                .GetNewConnection()
                .ExecuteSQLQuerySelect<ERXProvInfoRecord>(SelectErxProvInfoQuery);

            return result;
        }
    }
}
