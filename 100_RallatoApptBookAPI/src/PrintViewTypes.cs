/*
 * Picks whether a print view covers a day, a week or a month.
 */
namespace Rallato.ApptBook.API
{
    public enum PrintViewTypes
    {
        DAY_VIEW_TYPE,
        WEEK_VIEW_TYPE,
        MONTH_VIEW_TYPE
    }
}
