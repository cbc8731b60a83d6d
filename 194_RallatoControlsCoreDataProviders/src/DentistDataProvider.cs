/*
 * Gives the dentist list from the "AssignDentist" report setting plus unassigned primary users.
 * When that comes back empty it falls back to all primary-filtered users. The result is sorted by
 * ProviderId and cached.
 */
using System;
using System.Collections.Generic;

namespace Rallato.Controls.Core.DataProviders
{
    using Rallato.Common.Controls.Core;
    using Rallato.Common.Progress;

    public class DentistDataProvider : ProviderStaffDataProvider
    {
        /// <summary>
        /// Once filled, returned on every later call; RefreshCache reloads the shared user cache
        /// but leaves this list as it is.
        /// </summary>
        private List<IProviderControlData> _data;

        public DentistDataProvider()
            : base(EUserFilter.Primary)
        {
        }

        /// <summary>
        /// Returns a list of Provider Data.
        /// </summary>
        /// <returns></returns>
        public override List<IProviderControlData> GetData()
        {
            if (_data == null)
            {
               _data = GetUsersByReportAssignment("AssignDentist");
                if(_data.Count == 0)
                    _data = base.GetData();
                _data.Sort(new Comparison<IProviderControlData>((x, y) => x.ProviderId.CompareTo(y.ProviderId)));
            }
            return _data;
        }
    }
}
