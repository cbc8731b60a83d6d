/*
 * Declares saving an IMerchantSettingsModel, which returns a ValidateAndSaveResponse instead of
 * void.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public interface ISaveMerchantSettingsUseCase
    {
        ValidateAndSaveResponse Execute(IMerchantSettingsModel settingsModel);
    }
}
