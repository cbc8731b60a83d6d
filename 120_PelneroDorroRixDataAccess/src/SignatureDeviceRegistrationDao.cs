/*
 * Registers and removes a credit card signature device entry whose handler DLL sits in the Pelnero
 * executable directory.
 */
using System.IO;
using Brivino.Pos.Worldpay.Core.SignatureDevices;
using SignatureDevice = Rallato.Shared.Nondb.SignatureDevice;
using SignatureDevices = Rallato.Shared.Nondb;

namespace Pelnero.DorroRix.DataAccess
{
    public class SignatureDeviceRegistrationDao : ISignatureDeviceRegistrationDao
    {
        /// <summary>
        /// Both the entry name and the description are fixed strings, so every Save writes the same
        /// entry name.
        /// </summary>
        private const string CreditCardDevice = "CreditCard_Device";
        private const string CreditCardDeviceDescription = "Credit Card Device";
        private const string WorldpayPosDeviceDllName = "Worldpay.PosDevice.dll";

        /// <summary>
        /// Registers the device under CreditCard_Device with the DLL path in the Pelnero executable
        /// directory; Remove uses the same name.
        /// </summary>
        public void Save()
        {
            SignatureDevice signatureDevice = new SignatureDevice();
            // The DLL path is built at call time from GetPelneroExePath and the fixed DLL file
            // name.
            var signQueDllPath = Path.Combine(SignatureDevices.RegFuncs.GetPelneroExePath(), WorldpayPosDeviceDllName);
            signatureDevice.SetSignatureDevice(CreditCardDevice, CreditCardDeviceDescription, signQueDllPath);
        }

        public void Remove()
        {
            // Removal needs only the device name, not the description or path.
            SignatureDevice signatureDevice = new SignatureDevice();
            signatureDevice.RemoveSignatureDevice(CreditCardDevice);
        }
    }
}
