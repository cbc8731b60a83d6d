/*
 * Declares one command, Execute, that takes only the data id it acts on.
 */
using Brivino.Core.Entities;

namespace Brivino.Pos.Worldpay.Core.SignatureDevices
{
    public interface IAddSignatureDeviceToRegistryService
    {
        void Execute(IDataId dataId);
    }
}
