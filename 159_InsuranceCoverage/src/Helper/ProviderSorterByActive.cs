using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Common.WinInvoke;
using Rallato.Controls.Welvavel;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.Helper
{
    /// <summary>
    /// Sorts participating providers, placing inactive providers last when sorting by the first column.
    /// </summary>
    public class ProviderSorterByActive
        : IComparer, IComparer<OLVListItem>
    {
        /// <summary>
        /// Specifies the ascending or descending order of the sort operation.
        /// </summary>
        private readonly SortOrder _order;
        /// <summary>
        /// The column to sort.
        /// </summary>
        private readonly OLVColumn _column;

        /// <summary>
        /// Creates a new instance with default sorting behavior (ascending).
        /// </summary>
        /// <param name="column">The column to sort.</param>
        public ProviderSorterByActive(OLVColumn column) : this(column, SortOrder.Ascending) { }

        /// <summary>
        /// Creates a new instance with the specified sorting behavior.
        /// </summary>
        /// <param name="column">The column to sort.</param>
        /// <param name="sortOrder">The order to sort by.</param>
        public ProviderSorterByActive(OLVColumn column, SortOrder sortOrder)
        {
            _order = sortOrder;
            _column = column;
        }

        /// <summary>
        /// On column 0, inactive providers always sort after active ones, whatever the sort order,
        /// because this return skips the descending negation. Ties, and all other columns, fall
        /// back to a text comparison of the cell.
        /// </summary>
        public int Compare(OLVListItem x, OLVListItem y)
        {
            var result = 0;

            if (_column.Index == 0)
            {
                // The cast uses "as", so a row object that is not a ParticipatingProvider gives
                // null and the next line throws.
                var xRowObject = x.RowObject as ParticipatingProvider;
                var yRowObject = y.RowObject as ParticipatingProvider;

                if (xRowObject.Inactive != yRowObject.Inactive)
                {
                    return (xRowObject.Inactive) ? 1 : -1;
                }
            }

            var value1 = x.GetSubItem(_column.Index).Text;
            var value2 = y.GetSubItem(_column.Index).Text;

            result = Compare(value1, value2);

            return result;
        }

        /// <summary>
        /// One leading + or - is dropped before a natural (number-aware) comparison, so "-5" and
        /// "5" compare equal. The order is then reversed for descending.
        /// </summary>
        public int Compare(string x, string y)
        {
            // remove any sign symbols at the beginning
            var positiveOrNegativeSymbol1 = x.StartsWith("+") || x.StartsWith("-");
            var val1 = positiveOrNegativeSymbol1 ? x.Substring(1) : x;

            var positiveOrNegativeSymbol2 = y.StartsWith("+") || y.StartsWith("-");
            var val2 = positiveOrNegativeSymbol2 ? y.Substring(1) : y;

            var result = Shlwapi.NaturalCompare(val1, val2);

            return _order == SortOrder.Descending ? -result : result;
        }

        /// <summary>
        /// This non-generic overload is for callers that use IComparer. It throws
        /// InvalidCastException unless both items are OLVListItem.
        /// </summary>
        public int Compare(object x, object y)
        {
            return Compare((OLVListItem)x, (OLVListItem)y);
        }
    }
}
