/*
 * Week ordinal within a month, counted from First at 0; Undefined is -1.
 */
namespace Rallato.Common.RecurringTasks
{
    public enum EOrdinalOffset : short
    {
        Undefined = -1,

        First = 0,
        Second,
        Third,
        Fourth,
    }
}
