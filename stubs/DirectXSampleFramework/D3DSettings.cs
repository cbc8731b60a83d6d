// Stand-in for the DirectX SDK sample framework's D3DSettings: the device settings the app chose. Its
// callers choose windowed settings only, so the current settings are the windowed ones.
using Microsoft.DirectX.Direct3D;

public class D3DSettings
{
    public bool IsWindowed;
    public GraphicsAdapterInfo WindowedAdapterInfo;
    public GraphicsDeviceInfo WindowedDeviceInfo;
    public DeviceCombo WindowedDeviceCombo;
    public DisplayMode WindowedDisplayMode;
    public DepthFormat WindowedDepthStencilBufferFormat;
    public MultiSampleType WindowedMultisampleType;
    public int WindowedMultisampleQuality;
    public VertexProcessingType WindowedVertexProcessingType;
    public PresentInterval WindowedPresentInterval;
    public int WindowedWidth;
    public int WindowedHeight;

    public GraphicsAdapterInfo AdapterInfo { get { return WindowedAdapterInfo; } }
    public GraphicsDeviceInfo DeviceInfo { get { return WindowedDeviceInfo; } }
    public DeviceCombo DeviceCombo { get { return WindowedDeviceCombo; } }
    public int AdapterOrdinal { get { return WindowedDeviceCombo.AdapterOrdinal; } }
    public DeviceType DevType { get { return WindowedDeviceInfo.DevType; } }
    public DepthFormat DepthStencilBufferFormat { get { return WindowedDepthStencilBufferFormat; } }
    public MultiSampleType MultisampleType { get { return WindowedMultisampleType; } }
    public int MultisampleQuality { get { return WindowedMultisampleQuality; } }
    public VertexProcessingType VertexProcessingType { get { return WindowedVertexProcessingType; } }
}
