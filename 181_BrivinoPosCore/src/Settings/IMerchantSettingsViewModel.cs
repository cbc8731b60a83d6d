/*
 * Declares a view model that exposes its settings model, a validity check and two settable boolean
 * flags.
 */
namespace Brivino.Pos.Core.Settings
{
    public interface IMerchantSettingsViewModel
    {
        IMerchantSettingsModel GetSettingsModel();
        bool ShowHighlightingOfInvalidSettings { get; set; }
        bool AreSettingsValid();
        bool AreMerchantSettingsValid { get; set; }
    }
}
