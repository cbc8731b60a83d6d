/*
 * Grid comparer that also exposes the direction it sorts in.
 */
using System.Collections;
using System.ComponentModel;

namespace ProviderCreditBalancesManager.Controls.Helpers
{
    public interface IGridViewComparer : IComparer
    {
        ListSortDirection SortDirection { get; set; }
    }
}
