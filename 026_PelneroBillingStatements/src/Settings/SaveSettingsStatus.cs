/*
 * Settings save states; Undefined is the default zero value, followed by error, verifying and
 * verified.
 */
namespace Pelnero.BillingStatements.Settings
{
    public enum SaveSettingsStatus
    {
        Undefined,
        QbError,
        QbVerifying,
        QbVerified
    }
}
