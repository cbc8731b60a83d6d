/*
 * Declares paired forward and reverse string transforms: a Base64 pair, a plain pair with a Try
 * form that returns a bool and gives the text as an out value, and a serial-number pair.
 */
namespace Rallato.Updater.Interfaces
{
    public interface IObfuscationService
    {
        string ObfuscateBase64(string textToObfuscate);
        string DeObfuscateBase64(string textToDeObfuscate);

        string Obfuscate(string textToObfuscate);
        string DeObfuscate(string textToDeObfuscate);
        bool TryDeObfuscate(string textToDeObfuscate, out string deObfuscatedText);
        string EncodeSerialNumber(string serialNumber);
        string DecodeSerialNumber(string encodedSerialNumber);
    }
}
