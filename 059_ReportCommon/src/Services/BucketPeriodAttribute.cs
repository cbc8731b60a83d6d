/*
 * Attribute carrying an integer From and To pair, fixed by the constructor and read-only.
 */
using System;

namespace Report.Common.Services
{
    public class BucketPeriodAttribute : Attribute
    {
        public BucketPeriodAttribute(int from, int to)
        {
            From = from;
            To = to;
        }

        public int From { get; }
        public int To { get; }
    }
}
