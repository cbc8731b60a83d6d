/*
 * Declares eight parameterless getters, each returning as a string the location of one settings
 * store or of the response messages.
 */
namespace Brivino.Pos.Core.Settings
{
    public interface ISettingsLocator
    {
        string GetGlobalSettingsLocation();
        string GetGlobalMerchantSettingsLocation();
        string GetTerminalSettingsLocation();
        string GetLocalMerchantSettingsLocation();
        string GetResponseMessagesLocation();
        string GetPmsSettingsLocation();
        string GetSettingsLocation();
        string GetWebEndPointSettingsLocation();
    }
}
