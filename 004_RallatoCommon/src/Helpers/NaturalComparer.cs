/*
 * Compares strings, or objects through their ToString text, in natural order via
 * Shlwapi.NaturalCompare, and negates the result for descending order.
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
    public class NaturalComparer : IComparer, IComparer<string>
    {
        private readonly SortOrder _order;

        public NaturalComparer() : this(SortOrder.Ascending)
        {
        }

        public NaturalComparer(SortOrder order)
        {
            _order = order;
        }

        /// <summary>
        /// Exposes the fixed order to subclasses, which can override either Compare method.
        /// </summary>
        protected SortOrder Order
        {
            get { return _order; }
        }

        public virtual int Compare(string x, string y)
        {
            if (x == null || y == null)
            {
                // Only a direct call to the string overload can get here, because the object
                // overload has already rejected nulls.
                return string.Compare(x, y);
            }

            int result = Shlwapi.NaturalCompare(x, y);
            return Order == SortOrder.Descending ? 0 - result : result;
        }

        public virtual int Compare(object x, object y)
        {
            // A non-null object whose ToString returns null is rejected the same way as a null
            // argument.
            string xString = x != null ? x.ToString() : null;
            string yString = y != null ? y.ToString() : null;
            if (xString == null)
            {
                throw new ArgumentNullException("x", "Argument or ToString result can't be null");
            }

            if (yString == null)
            {
                throw new ArgumentNullException("y", "Argument or ToString result can't be null");
            }

            return Compare(xString, yString);
        }
    }
}
