using System.Collections.Generic;
using Rallato.Common.Interfaces.Settings;
using Report.Common.Services.NonGeneric;


namespace Report.Common.Services
{
    public interface IFilterThemeService<out T> : IFilterThemeService where T: IThemeEngineTheme
    {
        IReadOnlyCollection<T> Themes { get; }
        /// <summary>
        /// Typed versions hide the non-generic members of the same name.
        /// </summary>
        new T GetCurrent();

        new T GetDefault();

        /// <summary>
        /// Builds a theme that is based on the current theme name if any;
        /// otherwise builds a default theme.
        /// </summary>
        new T BuildFromCurrent();
    }
}
