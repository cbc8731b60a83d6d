/*
 * BLANK is 0, the value a default-initialized TimeOptions holds.
 */
namespace Insurance.Controls
{
    public enum TimeOptions
    {
        BLANK = 0,
        DAYS = 1,
        WEEKS = 2,
        MONTHS = 3,
        YEARS = 4,
    }
}
