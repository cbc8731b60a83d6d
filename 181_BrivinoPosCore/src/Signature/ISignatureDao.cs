/*
 * Declares adding a SignatureData, which returns a SignatureData, and fetching one by IDataId.
 */
using Brivino.Pos.Entities;
using Brivino.Core.Entities;

namespace Brivino.Pos.Core.Signature
{
    public interface ISignatureDao
    {
        SignatureData AddSignature(SignatureData signature);
        SignatureData GetSignature(IDataId signatureId);
    }
}
