/*
 * Contract for saving and reloading one GeneralSettings object.
 */
namespace Rallato.PaymentImport.Entities.Daos
{
    public interface IGeneralSettingsDao
    {
        void SaveSettings(GeneralSettings settings);

        GeneralSettings LoadSettings();
    }
}
