/*
 * Keeps the local signature-device registration in line with triPOS. If GetSignatureDevicesUseCase
 * finds this station's lane among the signature devices, the registration is saved; otherwise it
 * is removed.
 */
using Brivino.Core;
using Brivino.Core.Entities;

namespace Brivino.Pos.Worldpay.Core.SignatureDevices
{
    public class AddSignatureDeviceToRegistryService : IAddSignatureDeviceToRegistryService
    {
        public static IFactory<IAddSignatureDeviceToRegistryService> Factory { get; set; }
        private readonly GetSignatureDevicesUseCase getSignatureDevicesUseCase;
        private readonly ISignatureDeviceRegistrationDao signatureDeviceRegistryDao;

        public AddSignatureDeviceToRegistryService(GetSignatureDevicesUseCase getSignatureDevicesUseCase, ISignatureDeviceRegistrationDao signatureDeviceRegistryDao)
        {
            this.getSignatureDevicesUseCase = getSignatureDevicesUseCase;
            this.signatureDeviceRegistryDao = signatureDeviceRegistryDao;
        }

        public void Execute(IDataId dataId)
        {
            if (getSignatureDevicesUseCase.Execute(dataId))
            {
                signatureDeviceRegistryDao.Save();
            }
            else
            {
                // GetSignatureDevicesUseCase also returns false after any error, so a failed
                // lookup removes the registration as well.
                signatureDeviceRegistryDao.Remove();
            }
        }
    }
}
