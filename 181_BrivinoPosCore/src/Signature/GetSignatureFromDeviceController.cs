/*
 * Passes a data ID to the signature use case and returns its SignatureData unchanged. The static
 * Factory is a settable IFactory for this type, shared by all instances.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Signature
{
    public class GetSignatureFromDeviceController
    {
        private readonly IGetSignatureUseCase getGetSignatureUseCase;

        public static IFactory<GetSignatureFromDeviceController> Factory { get; set; }

        public GetSignatureFromDeviceController(IGetSignatureUseCase getSignatureUseCase)
        {
            getGetSignatureUseCase = getSignatureUseCase;
        }

        public SignatureData Execute(IDataId dataId)
        {
            return getGetSignatureUseCase.Execute(dataId);
        }
    }
}
