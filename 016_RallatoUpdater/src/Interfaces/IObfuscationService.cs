/*
 * Reversibly encodes text, plain or Base64, and serial numbers; each encode has a matching decode.
 */
namespace Rallato.Updater.Interfaces
{
    public interface IObfuscationService
    {
        string ObfuscateBase64(string textToObfuscate);
        string DeObfuscateBase64(string textToDeObfuscate);
        string Obfuscate(string textToObfuscate);
        string DeObfuscate(string textToDeObfuscate);
        /// <summary>
        /// Reports success as a bool instead of returning the decoded text directly.
        /// </summary>
        bool TryDeObfuscate(string textToDeObfuscate, out string deObfuscatedText);
        string EncodeSerialNumber(string serialNumber);
        string DecodeSerialNumber(string encodedSerialNumber);
    }
}
