/*
 * Contract for reading and writing a single boolean primary-provider setting.
 */
namespace SignatureManager.Entities
{
    public interface ISignatureManagerSettingsService
    {
        bool GetIsPrimaryProviderSetting();

        void SetIsPrimaryProviderSetting(bool optionvalue);
    }
}
