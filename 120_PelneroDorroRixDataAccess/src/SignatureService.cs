/*
 * Works with a signature pad through the injected ISignatureDevice. It resolves the current device
 * id, finds that device's driver path and creates a device instance, either to check that the
 * device is connected or to capture a signature. Validation always runs on a single-threaded
 * apartment thread, and a dedicated one is started when the caller is on some other thread. A
 * captured result becomes SignatureData: bitmaps are re-encoded as BMP bytes, and other payloads
 * are passed through when they are byte arrays.
 */
using System.Threading;
using Rallato.Shared.Nondb;
using Brivino.Pos.Core.ValidateEPad;
using Brivino.Pos.Entities;
using System.Drawing.Imaging;
using System.IO;
using PMTS.PMTSTo3rdParty.Interfaces.Signature;

namespace Pelnero.DorroRix.DataAccess
{
    public class SignatureService : ISignatureService
    {
        private readonly ISignatureDevice signatureDevice;

        /// <summary>
        /// Device id that means no signing device is set up. Validation returns false for it,
        /// capture throws, and GetCurrentDeviceId returns an empty string.
        /// </summary>
        private const string DefaultDeviceId = "DEFAULT";

        public SignatureService( ISignatureDevice signatureDevice)
        {
            this.signatureDevice = signatureDevice;
        }

        public bool ValidateEPad() => ValidateEPad(signatureDevice.GetCurrentSigningDeviceId());

        public bool ValidateEPad(string deviceId)
        {
            // Callers already in an STA run the check inline, and all others get a new STA thread,
            // so the device instance is always created in a single-threaded apartment.
            if (IsStaThread())
            {
                return DoValidateEPad(deviceId);
            }

            return DoValidateEPadOnStaThread(deviceId);
        }

        private static bool IsStaThread() => Thread.CurrentThread.GetApartmentState() == ApartmentState.STA;

        private bool DoValidateEPadOnStaThread(string deviceId)
        {
            bool returnValue = false;

            // Join blocks the caller until the check ends, so returnValue read afterwards holds
            // the thread's result; it stays false if the lambda never assigns it.
            Thread t = new Thread(() => returnValue = DoValidateEPad(deviceId));
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();

            return returnValue;
        }

        private bool DoValidateEPad(string deviceId)
        {
            if (deviceId == DefaultDeviceId)
            {
                return false;
            }

            // A device with no registered driver path counts as not connected, and no instance is
            // created for it.
            string driverPath = signatureDevice.GetSigningDeviceDllPath(deviceId);
            if (string.IsNullOrEmpty(driverPath))
            {
                return false;
            }

            IESignatureDevice eSignatureDevice = signatureDevice.CreateDeviceInstance(driverPath);

            if (eSignatureDevice != null && eSignatureDevice.Connected)
            {
                return true;
            }

            return false;
        }

        public SignatureData GetSignature()
        {
            string deviceId = signatureDevice.GetCurrentSigningDeviceId();

            if (deviceId != DefaultDeviceId)
            {
                var driverPath = signatureDevice.GetSigningDeviceDllPath(deviceId);
                var eSignatureDevice = signatureDevice.CreateDeviceInstance(driverPath);

                if (eSignatureDevice != null)
                {
                    var signatureReturnObject = eSignatureDevice.GetSignature();

                    // A live instance that returns no object is treated as a failed or cancelled
                    // capture and thrown, never returned as empty data.
                    if (signatureReturnObject == null)
                    {
                        throw new SignatureServiceException(
                            "Error: The signing device was initialized but did not return a signature. The signature capture may have been canceled.");
                    }

                    return new SignatureData
                    {
                        Width = signatureReturnObject.Size.Width,
                        Height = signatureReturnObject.Size.Height,
                        DataType = GetSignatureDataType(signatureReturnObject.ReturnType),
                        Data = GetSignatureData(signatureReturnObject.Signature, signatureReturnObject.ReturnType)
                    };
                }

                throw new SignatureServiceException("Error: Unable to create signature device instance with driverPath [" + driverPath + "]");
            }

            throw new SignatureServiceException("Unable to get signature because a signing device is not setup");
        }

        private static byte[] GetSignatureData(object signature, ESignReturnObjectType returnType)
        {
            try
            {
                // Image results are saved into a MemoryStream as BMP, and any other return type
                // must already be a byte array. Anything else ends in a plain
                // SignatureServiceException, and cast or save errors are rethrown as that
                // exception carrying the original message.
                if (returnType == ESignReturnObjectType.SignatureImage)
                {
                    MemoryStream m = new MemoryStream();

                    ((System.Drawing.Bitmap)signature).Save(m, ImageFormat.Bmp);

                    return m.ToArray();
                }

                if (signature is byte[])
                {
                    return (byte[])signature;
                }
            }
            catch (System.Exception e)
            {
                throw new SignatureServiceException(e.Message);
            }

            throw new SignatureServiceException();
        }

        /// <summary>
        /// Only ink-stroke streams and images have a known data type; every other return type maps
        /// to Undefined while its bytes are still returned.
        /// </summary>
        private static ESignatureDataType GetSignatureDataType(ESignReturnObjectType returnType) =>
            returnType switch
            {
                ESignReturnObjectType.HSILinkStream => ESignatureDataType.InkStrokes,
                ESignReturnObjectType.SignatureImage => ESignatureDataType.Bitmap,
                _ => ESignatureDataType.Undefined
            };

        public int GetSignatureDevicesCount()
        {
            // A null device list counts as zero devices.
            return signatureDevice.GetRegisteredDevices()?.Length ?? 0;
        }

        public string GetCurrentDeviceId()
        {
            var deviceId = signatureDevice.GetCurrentSigningDeviceId();
            // Turns the DEFAULT id into an empty string, so callers see no device.
            return !deviceId.Equals(DefaultDeviceId) ? deviceId : string.Empty;
        }
    }
}
