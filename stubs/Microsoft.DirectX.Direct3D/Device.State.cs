// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D.dll): the device's state and its drawing calls.
// No renderer is rebuilt: transforms, lights, material, render/sampler states, textures and the stream
// source are kept as set; Clear, BeginScene, EndScene, DrawPrimitives and Present draw nothing. The
// device is never lost. Resizing the render window raises DeviceResizing and, unless cancelled, resets
// the device to the window's client size (DeviceReset), as Direct3D's managed device does.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    public partial class PresentParameters
    {
        public int BackBufferCount;
        public Format BackBufferFormat;
        public MultiSampleType MultiSample;
        public int MultiSampleQuality;
        public SwapEffect SwapEffect;
        public bool EnableAutoDepthStencil;
        public DepthFormat AutoDepthStencilFormat;
        public PresentFlag PresentFlag;
        public int FullScreenRefreshRateInHz;
        public PresentInterval PresentationInterval;
        public Control DeviceWindow;
    }

    public partial class Device
    {
        private readonly int adapter;
        private readonly Transforms transform = new Transforms();
        private readonly LightsCollection lights = new LightsCollection();
        private readonly RenderStateManager renderState = new RenderStateManager();
        private readonly SamplerStateManagerCollection samplerState = new SamplerStateManagerCollection();
        private readonly TextureStateManagerCollection textureState = new TextureStateManagerCollection();
        private readonly Texture[] textures = new Texture[8];

        public event EventHandler DeviceReset;
        public event CancelEventHandler DeviceResizing;

        public Transforms Transform { get { return transform; } }
        public LightsCollection Lights { get { return lights; } }
        public Material Material { get; set; }
        public RenderStateManager RenderState { get { return renderState; } }
        public SamplerStateManagerCollection SamplerState { get { return samplerState; } }
        public TextureStateManagerCollection TextureState { get { return textureState; } }
        public Caps DeviceCaps { get { return Manager.GetDeviceCaps(adapter, DeviceType); } }
        public VertexFormats VertexFormat { get; set; }

        public void SetTexture(int stage, Texture texture) { textures[stage] = texture; }

        public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes) { }

        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount) { }

        public void Clear(ClearFlags flags, int color, float zdepth, int stencil) { }

        public void BeginScene() { }

        public void EndScene() { }

        public void Present() { }

        /// <summary>True: the device can render (a stand-in device is never lost); result is 0 (success).</summary>
        public bool CheckCooperativeLevel(out int result)
        {
            result = 0;
            return true;
        }

        public void Reset(params PresentParameters[] presentationParameters)
        {
            if (presentationParameters == null || presentationParameters.Length == 0)
                throw new ArgumentException("presentationParameters");
            PresentationParameters = presentationParameters[0];
            if (DeviceReset != null)
                DeviceReset(this, EventArgs.Empty);
        }

        private void OnRenderWindowResize(object sender, EventArgs e)
        {
            if (disposed || !PresentationParameters.Windowed)
                return;
            CancelEventArgs args = new CancelEventArgs();
            if (DeviceResizing != null)
                DeviceResizing(this, args);
            if (args.Cancel)
                return;
            PresentationParameters.BackBufferWidth = renderWindow.ClientSize.Width;
            PresentationParameters.BackBufferHeight = renderWindow.ClientSize.Height;
            Reset(PresentationParameters);
        }
    }

    /// <summary>The world, view and projection matrices, kept as set.</summary>
    public class Transforms
    {
        public Matrix World { get; set; } = Matrix.Identity;
        public Matrix View { get; set; } = Matrix.Identity;
        public Matrix Projection { get; set; } = Matrix.Identity;
    }
}
