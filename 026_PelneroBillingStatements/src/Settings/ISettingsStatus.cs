/*
 * Accepts the current SaveSettingsStatus for settings saving.
 */
namespace Pelnero.BillingStatements.Settings
{
    public interface ISettingsStatus
    {
        void SetStatus(SaveSettingsStatus status);
    }
}
