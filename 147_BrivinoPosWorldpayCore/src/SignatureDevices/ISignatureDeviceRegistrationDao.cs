/*
 * Declares parameterless Save and Remove operations; neither takes settings nor a data id.
 */
namespace Brivino.Pos.Worldpay.Core.SignatureDevices
{
    public interface ISignatureDeviceRegistrationDao
    {
        void Save();

        void Remove();
    }
}
