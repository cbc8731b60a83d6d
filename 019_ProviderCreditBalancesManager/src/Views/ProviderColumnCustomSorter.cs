/*
 * Orders grid rows by how many negative balances each row holds under one provider column header,
 * in ascending or descending order.
 */
namespace ProviderCreditBalancesManager.Views
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using ProviderCreditBalancesManager.Business;
    using ProviderCreditBalancesManager.Controls.Helpers;
    using ProviderCreditBalancesManager.Models;

    public class ProviderColumnCustomSorter : IGridViewComparer, IComparer
    {
        // Fields
        private readonly string _header;


        // Properties
        public ListSortDirection SortDirection { get; set; }


        // Constructors
        public ProviderColumnCustomSorter(string header)
        {
            _header = header;
        }


        // Methods
        public int Compare(object x, object y)
        {
            var _xProviderBalanceInfo = x as IProviderBalanceInfo;
            var _yProviderBalanceInfo = y as IProviderBalanceInfo;
            // Counts entries whose key display string equals the header and whose value is below
            // zero. With x at 1 and y at 0, ascending returns a positive result so x sorts after
            // y; descending swaps the operands.
            int _xValue = _xProviderBalanceInfo.Count(b => b.Key.DisplayString == _header && b.Value < 0m);
            int _yValue = _yProviderBalanceInfo.Count(b => b.Key.DisplayString == _header && b.Value < 0m);
            if (SortDirection == ListSortDirection.Ascending) { return Comparer.Default.Compare(_xValue, _yValue); }
            else { return Comparer.Default.Compare(_yValue, _xValue); }
        }
    }
}
