/*
 * Lets a theme point to another theme it is based on.
 */
using Rallato.Common.Interfaces.Settings;


namespace Report.Common.Services
{
    public interface IBasedOnTheme
    {
        IThemeEngineTheme BasedOn { get; set; }
    }
}
