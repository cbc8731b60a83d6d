/*
 * Derives an eight-character passkey from a per-type mask, a per-type offset and today's date,
 * then validates a key by regenerating it and comparing. The date comes from DateTime.Today, so a
 * key matches only on the same local calendar day.
 */
using System;

namespace Rallato.CommonHelpers.LegacyCode
{
    public static class PKey
    {
        private static char[] Generate(string mask, int offset)
        {
            var key = new[] { '*', '*', '*', '*', '*', '*', '*', '*' };

            var now = DateTime.Today.ToString("MMddyyyy");

            // The second digit of the day picks where reading of the date string starts, and the
            // index wraps modulo its eight characters.
            var offsetHelper = byte.Parse(now[3].ToString());

            // Masks longer than eight characters use only their first eight, and shorter masks
            // would leave trailing '*' characters.
            for (var i = 0; i < mask.Length && i < key.Length; i++)
            {
                var offsetIndex = (offsetHelper + i) % now.Length;

                key[i] = (char)((byte)mask[i] ^ ((byte)now[offsetIndex] + offset));

                if ((byte)key[i] > 90)
                {
                    key[i] = (char)((byte)key[i] & 0x5A);
                }
                else if ((byte)key[i] < 48)
                {
                    key[i] = (char)((byte)key[i] | 0x50);

                    if ((byte)key[i] > 90)
                    {
                        key[i] = (char)((byte)key[i] & 0x5A);
                    }
                }
            }

            return key;
        }

        public static string Generate(DSFtype eKeyType, string product = "RALLATO")
        {
            char[] key;

            switch (eKeyType)
            {
                // Enum values without their own case fall here, and this mask ignores product.
                default:
                    key = Generate("2EsV`q^7", -42);
                    break;
                case DSFtype.CREATE:
                    key = Generate(product.Equals("RALLATO") ? "1dTx`q^9" : "1eZD`q^9", 0);
                    break;
                case DSFtype.RESTORE:
                    key = Generate(product.Equals("RALLATO") ? "2RallaTo`q^9" : "2Ezd`q^9", 10);
                    break;
                case DSFtype.DELETE:
                    key = Generate(product.Equals("RALLATO") ? "3RallaTo~j_0" : "3Ezd~j_0", -5);
                    break;
            }

            return new string(key);
        }

        public static bool Validate(string key, DSFtype type, string product = "RALLATO")
        {
            // A null key compares as less than the generated string, so it fails.
            return (string.Compare(key, Generate(type, product)) == 0);
        }
    }

    public enum DSFtype
    {
        CREATE,
        RESTORE,
        DELETE
    }
}
