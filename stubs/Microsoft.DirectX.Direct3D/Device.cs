// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D.dll). No renderer is rebuilt: a Device only
// keeps what it was created with, so that meshes and buffers can be made for it.
using System;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    public enum DeviceType { Hardware = 1, Reference = 2, Software = 3 }

    [Flags]
    public enum CreateFlags { FpuPreserve = 2, MultiThreaded = 4, PureDevice = 16, SoftwareVertexProcessing = 32, HardwareVertexProcessing = 64, MixedVertexProcessing = 128 }

    public class PresentParameters
    {
        public bool Windowed;
        public int BackBufferWidth;
        public int BackBufferHeight;
    }

    public class Device : IDisposable
    {
        private readonly Control renderWindow;
        private bool disposed;

        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
        {
            if (presentationParameters == null || presentationParameters.Length == 0)
                throw new ArgumentException("presentationParameters");
            this.renderWindow = renderWindow;
            DeviceType = deviceType;
            PresentationParameters = presentationParameters[0];
        }

        public DeviceType DeviceType { get; private set; }
        public PresentParameters PresentationParameters { get; private set; }
        public bool Disposed { get { return disposed; } }
        public void Dispose() { disposed = true; }
    }
}
