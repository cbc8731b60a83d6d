/*
 * Sorts list-view rows by the ProviderId of the IFillListView object behind each row. The
 * direction is set at construction, and descending order swaps the arguments. The non-generic
 * overload casts both arguments to OLVListItem, so passing any other type throws
 * InvalidCastException.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.AccountAPI.AllocateCreditBalances.Interfaces;
using Rallato.Controls.Welvavel;

namespace Rallato.AccountAPI.AllocateCreditBalances.Managers
{
    public class ProviderComparer : IComparer, IComparer<OLVListItem>
    {
        #region fields

        private readonly SortOrder _order;

        #endregion

        public ProviderComparer(SortOrder sortOrder)
        {
            _order = sortOrder;
        }

        public int Compare(OLVListItem x, OLVListItem y)
        {
            if (_order == SortOrder.Ascending)
            {
                return CompareProvIds(x.RowObject as IFillListView, y.RowObject as IFillListView);
            }

            return CompareProvIds(y.RowObject as IFillListView, x.RowObject as IFillListView);
        }

        public int Compare(object x, object y)
        {
            return Compare((OLVListItem)x, (OLVListItem)y);
        }

        private int CompareProvIds(IFillListView item1, IFillListView item2)
        {
            // The comparison is case-sensitive and uses the current culture.
            return string.Compare(item1.ProviderId, item2.ProviderId, false);
        }
    }
}
