/*
 * Chooses whether date ranges look into the past or the future.
 */
namespace Rallato.Controls.WPF.Custom.Common
{
    public enum DateRangeStrategy
    {
        Past,
        Future
    }
}
