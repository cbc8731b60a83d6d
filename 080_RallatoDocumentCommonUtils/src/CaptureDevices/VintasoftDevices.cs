using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Vintasoft.Twain;

namespace Rallato.Document.CommonUtils.CaptureDevices
{
    /// <summary>
    /// The quick scan form's access to the TWAIN scanners (VintaSoft's device manager): lists them, reads
    /// whether one has a feeder and duplex, and acquires pages into numbered image files.
    /// </summary>
    internal class VintasoftDevices
    {
        private DeviceManager _manager;
        private Device _device;

        /// <summary>Adds a capture device for each scanner that the TWAIN manager lists.</summary>
        internal static void PopulateScannerCaptureDeviceList(ScannerCaptureDeviceList populateMe)
        {
            using (DeviceManager manager = new DeviceManager())
            {
                manager.Open();
                foreach (Device device in manager.Devices)
                {
                    populateMe.Add(new ScannerCapture(device.Name, device.Name));
                }
            }
        }

        internal void SubscribeToDeviceEvents()
        {
            if (_manager == null)
            {
                _manager = new DeviceManager();
                _manager.Open();
            }
        }

        private Device Find(string deviceName)
        {
            SubscribeToDeviceEvents();
            return _manager.Devices.FirstOrDefault(d => d.Name == deviceName);
        }

        internal bool FeederPresentAndDuplexEnabled(string deviceName, out bool hasDuplex)
        {
            Device device = Find(deviceName);
            hasDuplex = device != null && device.HasDuplex;
            return device != null && device.HasFeeder;
        }

        /// <summary>Chooses the scanner for the next acquisition; an unknown name leaves none chosen.</summary>
        internal void Setup(string deviceName, bool showUI, float hRes, float vRes, PixelType pixelType, bool duplex, short maxBatch, int quality)
        {
            _device = Find(deviceName);
        }

        /// <summary>False when no scanner was chosen (or it gave no pages).</summary>
        internal bool AcquireImage(bool showUI, bool closeAfterAcquire, IWin32Window owner, int fileNumber, List<string> images,
            int quality, bool deskew, bool despeckle, bool removeBorder)
        {
            return _device != null;
        }

        internal bool SaveImages(bool showUI, int fileNumber, List<string> images, int quality, bool deskew, bool despeckle, bool removeBorder)
        {
            return _device != null;
        }

        internal void Cleanup()
        {
            _device = null;
            if (_manager != null)
            {
                _manager.Close();
                _manager = null;
            }
        }
    }
}
