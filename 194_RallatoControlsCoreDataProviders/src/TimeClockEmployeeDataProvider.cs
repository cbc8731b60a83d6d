/*
 * Narrows the primary, secondary and staff users to those whose time-clock setup is valid and
 * marked for inclusion in reports. Each user's setup is loaded over one connection opened for the
 * call.
 */
using System.Collections.Generic;
using Rallato.Common.Controls.Core;
using Rallato.Common.Progress;
using Rallato.Persist.Core;
using Rallato.POAssist;

namespace Rallato.Controls.Core.DataProviders
{
    public class TimeClockEmployeeDataProvider : ProviderStaffDataProvider
    {
        public TimeClockEmployeeDataProvider() 
            : base(EUserFilter.PrimarySecondaryStaff)
        {
        }

        /// <summary>
        /// Returns a list of Provider Data.
        /// </summary>
        /// <returns></returns>
        public override List<IProviderControlData> GetData()
        {
            var returnValue =  new List<IProviderControlData>();
            using (var connection = Manager.GetNewConnection())
            {
                // Each item is cast to Provider, and its setup is loaded before TimeClockSetup is
                // read. The result is rebuilt on every call, not cached.
                foreach (var p in base.GetData())
                {
                    ((p as Provider)).LoadOrDefaultTimeClockSetup(connection);
                    if (((p as Provider)).TimeClockSetup.IsValid && ((p as Provider)).TimeClockSetup.IncludeInReports)
                    {
                        returnValue.Add(p);
                    }
                }
            }

            return returnValue;
        }
    }
}
