/*
 * Declares a boolean validity check over one IMerchantSettingsModel.
 */
namespace Brivino.Pos.Core.Settings
{
    public interface IValidateMerchantSettingsUseCase
    {
        bool AreSettingsValid(IMerchantSettingsModel settingsModel);
    }
}
