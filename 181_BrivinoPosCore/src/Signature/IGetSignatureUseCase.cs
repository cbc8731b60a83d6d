/*
 * Declares one call that returns the SignatureData for an IDataId.
 */
using Brivino.Pos.Entities;
using Brivino.Core.Entities;

namespace Brivino.Pos.Core.Signature
{
    public interface IGetSignatureUseCase
    {
        SignatureData Execute(IDataId dataId);
    }
}
