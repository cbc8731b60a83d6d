using System.Linq;

namespace InsEstimator
{
    /// <summary>
    /// Membership test that the estimator calls as value.In(a, b, c).
    /// </summary>
    internal static class ValueExtensions
    {
        public static bool In<T>(this T value, params T[] values)
        {
            return values.Contains(value);
        }
    }
}
