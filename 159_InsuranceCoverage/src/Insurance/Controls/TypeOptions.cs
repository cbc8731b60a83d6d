/*
 * BLANK is 0, the value a default-initialized TypeOptions holds.
 */
namespace Insurance.Controls
{
    public enum TypeOptions
    {
        BLANK = 0,
        PER_PATIENT = 1,
        PER_TOOTH = 2,
        PER_VISIT = 3,
        REPLACED = 4,
        VISITS = 5,
    }
}
