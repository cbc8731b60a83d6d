using System;
using System.Text;
using Rallato.Updater.Interfaces;

namespace Rallato.Updater
{
    /// <summary>
    /// The encoding of the values the updater stores (INI dates, the patches list) as Base64 of their
    /// UTF-8 text, and of the serial number in the settings file, whose decoding is 061's.
    /// </summary>
    public class ObfuscationService : IObfuscationService
    {
        private readonly Pelnero.Tracing.EventTracking.Pelnero.SerialNumber.ObfuscationService serialNumberDecoder =
            new Pelnero.Tracing.EventTracking.Pelnero.SerialNumber.ObfuscationService();

        public string ObfuscateBase64(string textToObfuscate)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(textToObfuscate ?? string.Empty));
        }

        public string DeObfuscateBase64(string textToDeObfuscate)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(textToDeObfuscate ?? string.Empty));
        }

        public string Obfuscate(string textToObfuscate)
        {
            return ObfuscateBase64(textToObfuscate);
        }

        public string DeObfuscate(string textToDeObfuscate)
        {
            return DeObfuscateBase64(textToDeObfuscate);
        }

        public bool TryDeObfuscate(string textToDeObfuscate, out string deObfuscatedText)
        {
            try
            {
                deObfuscatedText = DeObfuscate(textToDeObfuscate);
                return true;
            }
            catch (FormatException)
            {
                deObfuscatedText = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// The inverse of DecodeSerialNumber, position by position.
        /// </summary>
        public string EncodeSerialNumber(string serialNumber)
        {
            if (string.IsNullOrEmpty(serialNumber) || serialNumber.Length < 6)
            {
                return string.Empty;
            }

            var encoded = new char[serialNumber.Length];
            // Position 5 is encoded first: the shift of positions 6 to 9 and 12 derives from it.
            encoded[5] = (char)('^' - serialNumber[5] + '0');
            int asciiDiff = '^' - encoded[5];
            for (int i = 0; i < serialNumber.Length; i++)
            {
                switch (i)
                {
                    case 0: case 2: case 4: case 10: case 14:
                        encoded[i] = (char)('~' - serialNumber[i] + '0');
                        break;
                    case 1: case 3: case 5: case 11: case 13:
                        encoded[i] = (char)('^' - serialNumber[i] + '0');
                        break;
                    case 6: case 8: case 12:
                        encoded[i] = (char)(serialNumber[i] + 20 + asciiDiff);
                        break;
                    case 7: case 9:
                        encoded[i] = (char)(serialNumber[i] + 10 - asciiDiff);
                        break;
                    default:
                        encoded[i] = serialNumber[i];
                        break;
                }
            }
            return new string(encoded);
        }

        public string DecodeSerialNumber(string encodedSerialNumber)
        {
            return string.IsNullOrEmpty(encodedSerialNumber) || encodedSerialNumber.Length < 6
                ? string.Empty
                : serialNumberDecoder.DecodeSerialNumber(encodedSerialNumber);
        }
    }
}
