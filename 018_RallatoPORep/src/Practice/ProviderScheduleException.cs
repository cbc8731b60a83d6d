using System;
using System.Linq;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

namespace Rallato.PORep.Practice
{
    /// <summary>
    /// One dated override of a provider's week (admin.providerschedexception), with a closed flag
    /// and up to three time ranges of its own, as the practice's exceptions have.
    /// </summary>
    public class ProviderScheduleException : PracticeScheduleException
    {
        [ColumnMapping("provider_id")]
        public string Provider_id { get; set; }

        /// <summary>The provider's exceptions from startDate to endDate, both included.</summary>
        public static EntityCollection<ProviderScheduleException> GetProviderScheduleExceptions(Connection con,
            string providerId, DateTime startDate, DateTime endDate)
        {
            var col = EntityCollection<ProviderScheduleException>.EmptyCollection();
            col.AddRange(con.ExecuteSQLQuerySelect<ProviderScheduleException>(
                "select * from admin.providerschedexception where provider_id = ? and sched_exception_date between ? and ?",
                new SPParamTuple("@providerId", providerId),
                new SPParamTuple("@startDate", startDate.Date),
                new SPParamTuple("@endDate", endDate.Date)));
            return col;
        }

        /// <summary>The first exception on theDate's calendar day, or null.</summary>
        public static ProviderScheduleException GetProviderScheduleException(DateTime theDate,
            EntityCollection<ProviderScheduleException> recordCollection)
        {
            return recordCollection == null ? null
                : recordCollection.FirstOrDefault(e => e.Sched_exception_date.Date == theDate.Date);
        }
    }
}
