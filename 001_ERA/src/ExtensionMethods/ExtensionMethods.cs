/*
 * Treats a double as zero when it lies strictly between -0.001 and 0.001.
 */
namespace ERA.ExtensionMethods
{
    public static class ExtensionMethods
    {
        public static bool DoubleEqualsZeroWithTolerance(this double value)
        {
            const double tolerance = 0.001;

            return value > -tolerance && value < tolerance;
        }
    }
}
