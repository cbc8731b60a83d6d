/*
 * Checks and issues passkeys for create, delete and restore operations. The isEzd flag becomes the
 * product name "EZD" or "RALLATO", and PKey does the generation and comparison. The Can* methods
 * are thin wrappers that call ValidatePasskey with a fixed DSFtype.
 */
using Rallato.CommonHelpers.Interfaces;
using Rallato.CommonHelpers.LegacyCode;

namespace Rallato.CommonHelpers.Helpers
{
    public class PassKeyValidationHelper : IPassKeyValidationHelper
    {
        public bool CanCreate(string passkey, bool isEzd = false)
        {
            return ValidatePasskey(passkey, LegacyCode.DSFtype.CREATE, isEzd);
        }

        public bool CanDelete(string passkey, bool isEzd = false)
        {
            return ValidatePasskey(passkey, LegacyCode.DSFtype.DELETE, isEzd);
        }

        public bool CanRestore(string passkey, bool isEzd = false)
        {
            return ValidatePasskey(passkey, LegacyCode.DSFtype.RESTORE, isEzd);
        }

        public string GeneratePasskey(LegacyCode.DSFtype type, bool isEzd = false)
        {
            string product = isEzd ? "EZD" : "RALLATO";
            return PKey.Generate(type, product);
        }

        /// <summary>
        /// A passkey passes only if it exactly equals the key PKey generates for the same type and
        /// product on the current day.
        /// </summary>
        public bool ValidatePasskey(string passkey, LegacyCode.DSFtype type, bool isEzd = false)
        {
            string product = isEzd ? "EZD" : "RALLATO";
            return PKey.Validate(passkey, type, product);
        }
    }
}
