/*
 * Gives hygienists from the "AssignHygienest" report setting plus unassigned secondary users. When
 * that comes back empty it falls back to all secondary-filtered users, and the result is sorted by
 * ProviderId.
 */
using Rallato.Common.Controls.Core;
using Rallato.Common.Progress;
using System;
using System.Collections.Generic;

namespace Rallato.Controls.Core.DataProviders
{
    public class HygenistDataProvider : ProviderStaffDataProvider
    {
        public HygenistDataProvider()
            : base(EUserFilter.Secondary)
        {
        }

        /// <summary>
        /// Returns a list of Provider Data.
        /// </summary>
        /// <returns></returns>
        public override List<IProviderControlData> GetData()
        {
            // Nothing is cached here: every call rereads the setting and the shared user cache.
            var returnValue = GetUsersByReportAssignment("AssignHygienest");
            if(returnValue.Count == 0)
                returnValue = base.GetData();
            returnValue.Sort(new Comparison<IProviderControlData>((x, y) => x.ProviderId.CompareTo(y.ProviderId)));
            return returnValue;
        }
    }
}
