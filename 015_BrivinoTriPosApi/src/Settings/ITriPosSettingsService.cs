/*
 * Contract with a single call that returns the settings as a TriPosSettings object.
 */
namespace Brivino.TriPos.Api.Settings
{
    public interface ITriPosSettingsService
    {
        TriPosSettings GetSettings();
    }

}
