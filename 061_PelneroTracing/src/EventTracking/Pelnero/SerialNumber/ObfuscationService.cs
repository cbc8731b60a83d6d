/*
 * Rebuilds a serial number from its encoded form one character at a time, choosing an arithmetic
 * rule by index; the character at index 5 also sets an offset that two of the rules use.
 */
using System;

namespace Pelnero.Tracing.EventTracking.Pelnero.SerialNumber
{
    public class ObfuscationService
    {
        public string DecodeSerialNumber(string encodedSerialNumber)
        {
            var serialNumber = string.Empty;
            // asciiDiff equals what index 5 decodes to, minus '0'. Input shorter than six
            // characters throws here, and SerialNumberService's catch absorbs that.
            int asciiDiff = '^' - encodedSerialNumber[5];

            // Only indices 0 to 14 have cases, so any further characters are dropped. Example: at
            // index 0 '~' becomes '0', and if index 5 is '^', asciiDiff is 0 and an 'X' at index 6
            // becomes 'D'.
            for (int i = 0; i < encodedSerialNumber.Length; i++)
            {
                switch (i)
                {
                    case 0:
                    case 2:
                    case 4:
                    case 10:
                    case 14:
                        serialNumber = String.Format("{0}{1}", serialNumber, (char)('~' - encodedSerialNumber[i] + '0'));
                        break;
                    case 1:
                    case 3:
                    case 5:
                    case 11:
                    case 13:
                        serialNumber = String.Format("{0}{1}", serialNumber, (char)('^' - encodedSerialNumber[i] + '0'));
                        break;
                    case 6:
                    case 8:
                    case 12:
                        serialNumber = String.Format("{0}{1}", serialNumber, (char)(encodedSerialNumber[i] - 20 - asciiDiff));
                        break;
                    case 7:
                    case 9:
                        serialNumber = String.Format("{0}{1}", serialNumber, (char)(encodedSerialNumber[i] - 10 + asciiDiff));
                        break;
                }
            }
            return serialNumber;
        }
    }
}
