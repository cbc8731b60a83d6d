/*
 * A theme storing editable provider strings and whether inactive providers are hidden.
 */
using System.Collections.Generic;
using Rallato.Common.Interfaces.Settings;


namespace Report.Common.Services
{
    public interface IProvidersAwareTheme : IThemeEngineTheme, ITheme
    {
        bool HideInactive { get; set; }

        List<string> Providers { get; set; }
    }
}
