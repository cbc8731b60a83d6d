// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D.dll). No renderer is rebuilt: a Device only
// keeps what it was created with and the state it is given (Device.State.cs), so that meshes and buffers
// can be made for it and its callers run; nothing is drawn.
using System;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    public enum DeviceType { Hardware = 1, Reference = 2, Software = 3 }

    [Flags]
    public enum CreateFlags { FpuPreserve = 2, MultiThreaded = 4, PureDevice = 16, SoftwareVertexProcessing = 32, HardwareVertexProcessing = 64, MixedVertexProcessing = 128 }

    public partial class PresentParameters
    {
        public bool Windowed;
        public int BackBufferWidth;
        public int BackBufferHeight;
    }

    public partial class Device : IDisposable
    {
        private readonly Control renderWindow;
        private bool disposed;

        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
        {
            if (presentationParameters == null || presentationParameters.Length == 0)
                throw new ArgumentException("presentationParameters");
            this.renderWindow = renderWindow;
            this.adapter = adapter;
            if (renderWindow != null)
                renderWindow.Resize += OnRenderWindowResize;
            DeviceType = deviceType;
            PresentationParameters = presentationParameters[0];
        }

        public DeviceType DeviceType { get; private set; }
        public PresentParameters PresentationParameters { get; private set; }
        public bool Disposed { get { return disposed; } }
        public void Dispose()
        {
            if (renderWindow != null)
                renderWindow.Resize -= OnRenderWindowResize;
            disposed = true;
        }
    }
}
