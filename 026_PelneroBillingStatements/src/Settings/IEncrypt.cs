/*
 * Contract that encrypts a value with a given public key and returns a string.
 */
namespace Pelnero.BillingStatements.Settings
{
    public interface IEncrypt
    {
        string Data(string publicKey, string value);
    }
}
