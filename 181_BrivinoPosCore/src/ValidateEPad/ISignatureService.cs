/*
 * Declares two ValidateEPad overloads, one taking a device id, and a getter for SignatureData.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.ValidateEPad
{
    public interface ISignatureService
    {
        bool ValidateEPad();
        bool ValidateEPad(string deviceId);
        SignatureData GetSignature();
    }
}
