/*
 * Orders list-view groups by their header text, ascending or descending, and ignores a
 * three-character inactive or archived marker at the start of a header. The sort direction is
 * fixed when the comparer is built. Each comparison first strips the marker from both headers and
 * then compares what is left.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Controls.Welvavel;

namespace Rallato.AccountAPI.AllocateCreditBalances.Managers
{
    public class AllocateBalanceProviderComparer : IComparer<OLVGroup>
    {
        #region Constants
        private const string InactivePrefix="<I>";
        private const string ArchivedPrefix="<A>";
        #endregion
        #region fields

        /// <summary>
        /// Set once in the constructor. Any value other than Ascending sorts descending.
        /// </summary>
        private readonly SortOrder _order;

        #endregion

        public AllocateBalanceProviderComparer(SortOrder sortOrder)
        {
            _order = sortOrder;
        }

        public int Compare(OLVGroup x, OLVGroup y)
        {
            var comparisonResult = 0;

            var group1 = ValidateGroupString(x.Header.ToString());
            var group2 = ValidateGroupString(y.Header.ToString());

            // Descending order swaps the arguments instead of negating the result, so the tie
            // value of 0 stays unchanged.
            if (_order == SortOrder.Ascending)
            {
                // The third argument is false, so the comparison is case-sensitive and uses the
                // current culture.
                comparisonResult = string.Compare(group1, group2, false);
            }
            else
            {
                comparisonResult = string.Compare(group2, group1, false);
            }

            return comparisonResult;
        }

        /// <summary>
        /// Remove the prefix from an inactive and archived provider. 
        /// </summary>
        /// <param name="groupString"></param>
        /// <returns></returns>
        private string ValidateGroupString(string groupString)
        {
            // A header of exactly three characters, such as the bare marker, is returned unchanged
            // because of the length check below. For example, "<A>Smith" becomes "Smith".
            string group = groupString;

            //check first 3 chars of the string 
            if (groupString.Length > 3)
            {
                if ( string.Compare(groupString.Substring(0,3),InactivePrefix) == 0 ||
                string.Compare(groupString.Substring(0, 3), ArchivedPrefix) == 0 )
                {
                    group = groupString.Substring(3);
                }
            }

            return group;
        }
    }
}
