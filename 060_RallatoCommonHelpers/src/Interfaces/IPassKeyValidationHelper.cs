/*
 * Contract for producing and checking per-operation passkeys, where isEzd switches to the
 * alternate product's keys and defaults to the main one.
 */
using Rallato.CommonHelpers.LegacyCode;

namespace Rallato.CommonHelpers.Interfaces
{
    public interface IPassKeyValidationHelper
    {
        string GeneratePasskey(DSFtype type, bool isEzd = false);
        bool ValidatePasskey(string passkey, DSFtype type, bool isEzd = false);
        bool CanCreate(string passkey, bool isEzd = false);
        bool CanRestore(string passkey, bool isEzd = false);
        bool CanDelete(string passkey, bool isEzd = false);
    }
}
