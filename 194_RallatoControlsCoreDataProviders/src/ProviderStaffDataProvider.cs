/*
 * Lists users from the shared RallatoSysCache.Users cache for a fixed EUserFilter. It also gives
 * subclasses GetUsersByReportAssignment, which reads comma-separated provider ids from the
 * "Report" settings section. Users named under the requested key come first. Primary or secondary
 * users named under neither role's key are appended after them, so a provider assigned to the
 * other role stays out. RefreshCache reloads the shared cache for every reader of it.
 */
using Rallato.Common.Controls.Core;
using Rallato.Common.Progress;
using Rallato.POAssist;
using Rallato.Shared.Nondb;
using System;
using System.Collections.Generic;

namespace Rallato.Controls.Core.DataProviders
{
    public class ProviderStaffDataProvider : IProviderDataProviderWithRefresh
    {
        /// <summary>
        /// Fixed by the constructor; picks the users GetData returns.
        /// </summary>
        public EUserFilter UserFilter { get; }

        public ProviderStaffDataProvider(EUserFilter eFilter)
        {
            UserFilter = eFilter;
        }

        public void RefreshCache()
        {
            RallatoSysCache.Users.Refresh();
        }

        #region Implementation of IProviderDataProvider

        /// <summary>
        /// Returns a list of Provider Data.
        /// </summary>
        /// <returns></returns>
        public virtual List<IProviderControlData> GetData()
        {
            var returnValue = new List<IProviderControlData>();
            
            foreach (var p in RallatoSysCache.Users.LoadByFilter(this.UserFilter))
            {
                returnValue.Add(p);
            }

            return returnValue;
        }

        /// <summary>
        /// Example: with infKey "AssignDentist" set to "D1,D2" and "AssignHygienest" set to "H1",
        /// D1 and D2 are returned first if found. After them comes each AllPrimary user whose id is
        /// none of D1, D2 or H1.
        /// </summary>
        protected List<IProviderControlData> GetUsersByReportAssignment(string infKey)
        {
            var mainProviderList = new List<string>();

            //a user might be used or not used in a day on a report, we still need to be able to view the user, if by default, 
            //the user would be included in a report.
            var returnValue = GetMarkedReportProviders(infKey, mainProviderList);
            // Any key other than "AssignHygienest", compared without regard to case, uses
            // "AssignHygienest" as the other role's key.
            var otherKey = string.Compare(infKey, "AssignHygienest", StringComparison.InvariantCultureIgnoreCase) == 0 ? "AssignDentist" : "AssignHygienest";
            var otherProviderList = BulidOtherProviderList(otherKey);

            // Case-sensitive comparison, so only an exact "AssignDentist" appends primary users;
            // every other key appends secondary users.
            if (string.Compare(infKey, "AssignDentist") == 0)
            {
                EnsureDentistsAreInList(mainProviderList, returnValue, otherProviderList);
            }
            else
            {
                EnsureHygentistInList(mainProviderList, returnValue, otherProviderList);
            }
            return returnValue;
        }

        private static void EnsureHygentistInList(List<string> mainProviderList, List<IProviderControlData> returnValue, List<string> otherProviderList)
        {
            foreach (var p in RallatoSysCache.Users.AllSecondary)
            {
                if (!mainProviderList.Contains(p.ProviderId) && !otherProviderList.Contains(p.ProviderId))
                {
                    returnValue.Add(p);
                }
            }
        }

        private static void EnsureDentistsAreInList(List<string> mainProviderList, List<IProviderControlData> returnValue, List<string> otherProviderList)
        {
            foreach (var p in RallatoSysCache.Users.AllPrimary)
            {
                if (!mainProviderList.Contains(p.ProviderId) && !otherProviderList.Contains(p.ProviderId))
                {
                    returnValue.Add(p);
                }
            }
        }

        private static List<IProviderControlData> GetMarkedReportProviders(string infKey, List<string> mainProviderList)
        {
            // An empty setting, also the default passed here, yields an empty list and records no
            // ids.
            var markedDentists = RegFuncs.GetInfString("Report", infKey, string.Empty);

            var returnValue = new List<IProviderControlData>();
            if (markedDentists != string.Empty)
            {
                var d = markedDentists.Split(',');

                foreach (var id in d)
                {
                    // The id is recorded before the lookup, so it is kept out of the appended
                    // users whether or not FindById finds a user.
                    mainProviderList.Add(id);
                    var user = RallatoSysCache.Users.FindById(id);
                    if (user != null)
                    {
                        returnValue.Add(user);
                    }
                }
            }

            return returnValue;
        }

        private List<string> BulidOtherProviderList(string otherKey)
        {
            var otherProviderList = new List<string>();
            var otherProviders = RegFuncs.GetInfString("Report", otherKey, string.Empty);
            if (otherProviders != string.Empty)
            {
                // Ids are kept exactly as split, without trimming, so "D1, D2" yields " D2", and
                // Contains matches them exactly.
                var o = otherProviders.Split(',');

                foreach (var id in o)
                {
                    otherProviderList.Add(id);
                }
            }

            return otherProviderList;
        }

        #endregion

    }
}
