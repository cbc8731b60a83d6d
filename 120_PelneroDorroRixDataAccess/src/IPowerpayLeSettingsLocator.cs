/*
 * Extends the settings locator with a lookup for the PowerPayLe settings location.
 */
using Brivino.Pos.Core.Settings;

namespace Pelnero.DorroRix.DataAccess
{
    public interface IPowerpayLeSettingsLocator : ISettingsLocator
    {
        string GetPowerPayLeSettingsLocation();
    }
}
