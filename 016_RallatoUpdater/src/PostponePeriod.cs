/*
 * Postpone lengths whose values are day counts; None is zero.
 */
namespace Rallato.Updater
{
    public enum PostponePeriod
    {
        None, Day = 1, Week = 7, Month = 30
    }
}
