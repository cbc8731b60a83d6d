/*
 * Declares a factory that builds a save-credentials controller from a settings view and an untyped
 * parent control.
 */
namespace Rallato.WorldpaySettings
{
    public interface ISaveWorldpayMerchantCredentialsControllerFactory
    {
        SaveWorldpayMerchantCredentialsController Make(IWorldpaySettingsUserControl worldpaySettingsUserControl,
            object parentUserControl);
    }
}
