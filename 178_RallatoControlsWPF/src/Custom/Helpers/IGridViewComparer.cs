/*
 * A non-generic IComparer that also exposes a settable ListSortDirection.
 */
using System.Collections;
using System.ComponentModel;

namespace Rallato.Controls.WPF.Custom.Helpers
{
    public interface IGridViewComparer: IComparer
    {
        ListSortDirection SortDirection { get; set; }
    }
}
