/*
 * Compares doubles within a tolerance instead of exactly, with a default tolerance of 0.001.
 */
using System;

namespace Rallato.Common.Helpers
{
    public static class DoubleExtentions
    {
        public static readonly double DefaultPrecision = 0.001;

        public static bool EqualTo(this double left, double right, double precision)
        {
            // The test is strict: with precision 0.001, 1.0 and 1.0005 are equal but values 0.002
            // apart are not. A precision of zero or less never matches, and NaN is never equal to
            // anything.
            return Math.Abs(left - right) < precision;
        }

        public static bool EqualTo(this double left, double right)
        {
            return left.EqualTo(right, DefaultPrecision);
        }

        public static bool IsZero(this double left, double precision)
        {
            return left.EqualTo(0, precision);
        }

        public static bool IsZero(this double left)
        {
            return left.IsZero(DefaultPrecision);
        }

        public static bool IsNotZero(this double left)
        {
            return !left.IsZero();
        }

        public static bool IsNotZero(this double left, double precision)
        {
            return !left.IsZero(precision);
        }
    }
}
