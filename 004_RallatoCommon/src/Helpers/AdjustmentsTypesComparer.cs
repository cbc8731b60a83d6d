/*
 * Sorts strings in natural order after dropping one leading plus or minus sign, so "+10", "-10"
 * and "10" compare as equal and "-2" sorts before "+10". The object overload checks that both
 * arguments are strings and hands them to the string overload. That overload passes the trimmed
 * values to Shlwapi.NaturalCompare and negates the result when the comparer was built for
 * descending order.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Common.WinInvoke;

#endregion

namespace Rallato.Common.Helpers
{
    public class AdjustmentsTypesComparer : IComparer, IComparer<string>
    {
        /// <summary>
        /// Fixed at construction; the parameterless constructor picks ascending.
        /// </summary>
        private readonly SortOrder _order;

        public AdjustmentsTypesComparer() : this(SortOrder.Ascending)
        {
        }

        public AdjustmentsTypesComparer(SortOrder order)
        {
            _order = order;
        }

        public int Compare(string x, string y)
        {
            string xWithoutSign = x.StartsWith("+") || x.StartsWith("-") ? x.Substring(1) : x;
            string yWithoutSign = y.StartsWith("+") || y.StartsWith("-") ? y.Substring(1) : y;
            int result = Shlwapi.NaturalCompare(xWithoutSign, yWithoutSign);
            return _order == SortOrder.Descending ? 0 - result : result;
        }

        public virtual int Compare(object x, object y)
        {
            var xString = x as string;
            var yString = y as string;
            if (xString == null)
            {
                throw new ArgumentException(@"Argument must be not null string.", "x");
            }

            if (yString == null)
            {
                throw new ArgumentException(@"Argument must be not null string.", "y");
            }

            return Compare(x.ToString(), y.ToString());
        }
    }
}
