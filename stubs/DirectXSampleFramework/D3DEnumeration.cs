// Stand-in for the DirectX SDK sample framework's device enumeration: lists, per adapter and device type,
// the combinations of adapter format, back-buffer format and windowed/full-screen that Direct3D's Manager
// accepts, each with the depth/stencil formats, vertex processing types (filtered by the app's
// ConfirmDeviceCallback), multisample types and present intervals it can use. The framework's files are
// compiled into the app that uses them, as the SDK's samples did (270 holds VertexProcessingType).
using System.Collections;
using Microsoft.DirectX.Direct3D;

public class GraphicsAdapterInfo
{
    public int AdapterOrdinal;
    /// <summary>GraphicsDeviceInfo entries.</summary>
    public ArrayList DeviceInfoList = new ArrayList();
}

public class GraphicsDeviceInfo
{
    public int AdapterOrdinal;
    public DeviceType DevType;
    public Caps Caps;
    /// <summary>DeviceCombo entries.</summary>
    public ArrayList DeviceComboList = new ArrayList();
}

public class DeviceCombo
{
    public int AdapterOrdinal;
    public DeviceType DevType;
    public Format AdapterFormat;
    public Format BackBufferFormat;
    public bool IsWindowed;
    /// <summary>DepthFormat entries (empty when the app uses no depth buffer).</summary>
    public ArrayList DepthStencilFormatList = new ArrayList();
    /// <summary>MultiSampleType entries.</summary>
    public ArrayList MultiSampleTypeList = new ArrayList();
    /// <summary>VertexProcessingType entries.</summary>
    public ArrayList VertexProcessingTypeList = new ArrayList();
    /// <summary>PresentInterval entries.</summary>
    public ArrayList PresentIntervalList = new ArrayList();
}

public class D3DEnumeration
{
    public delegate bool ConfirmDeviceCallbackType(Caps caps, VertexProcessingType vertexProcessingType, Format adapterFormat, Format backBufferFormat);

    private static readonly DeviceType[] deviceTypes = { DeviceType.Hardware, DeviceType.Reference };
    private static readonly Format[] backBufferFormats = { Format.A8R8G8B8, Format.X8R8G8B8, Format.R5G6B5 };
    private static readonly DepthFormat[] depthFormats = { DepthFormat.D32, DepthFormat.D24S8, DepthFormat.D24X8, DepthFormat.D16 };

    public ConfirmDeviceCallbackType ConfirmDeviceCallback;
    public bool AppUsesDepthBuffer;
    public int AppMinDepthBits;
    public int AppMinStencilBits;

    /// <summary>GraphicsAdapterInfo entries, filled by Enumerate.</summary>
    public ArrayList AdapterInfoList = new ArrayList();

    public void Enumerate()
    {
        AdapterInfoList.Clear();
        foreach (AdapterInformation adapter in Manager.Adapters)
        {
            GraphicsAdapterInfo adapterInfo = new GraphicsAdapterInfo { AdapterOrdinal = adapter.Adapter };
            Format adapterFormat = adapter.CurrentDisplayMode.Format;
            foreach (DeviceType type in deviceTypes)
            {
                GraphicsDeviceInfo deviceInfo = new GraphicsDeviceInfo { AdapterOrdinal = adapter.Adapter, DevType = type, Caps = Manager.GetDeviceCaps(adapter.Adapter, type) };
                foreach (Format backBufferFormat in backBufferFormats)
                {
                    foreach (bool windowed in new[] { false, true })
                    {
                        if (!Manager.CheckDeviceType(adapter.Adapter, type, adapterFormat, backBufferFormat, windowed))
                            continue;
                        DeviceCombo combo = new DeviceCombo
                        {
                            AdapterOrdinal = adapter.Adapter,
                            DevType = type,
                            AdapterFormat = adapterFormat,
                            BackBufferFormat = backBufferFormat,
                            IsWindowed = windowed
                        };
                        if (AppUsesDepthBuffer)
                        {
                            foreach (DepthFormat depth in depthFormats)
                                if (DepthBits(depth) >= AppMinDepthBits && StencilBits(depth) >= AppMinStencilBits
                                    && Manager.CheckDeviceFormat(adapter.Adapter, type, adapterFormat, Usage.DepthStencil, ResourceType.Surface, depth))
                                    combo.DepthStencilFormatList.Add(depth);
                            if (combo.DepthStencilFormatList.Count == 0)
                                continue;
                        }
                        AddVertexProcessingTypes(deviceInfo.Caps, combo);
                        if (combo.VertexProcessingTypeList.Count == 0)
                            continue;
                        combo.MultiSampleTypeList.Add(MultiSampleType.None);
                        combo.PresentIntervalList.Add(PresentInterval.Immediate);
                        combo.PresentIntervalList.Add(PresentInterval.Default);
                        combo.PresentIntervalList.Add(PresentInterval.One);
                        deviceInfo.DeviceComboList.Add(combo);
                    }
                }
                if (deviceInfo.DeviceComboList.Count > 0)
                    adapterInfo.DeviceInfoList.Add(deviceInfo);
            }
            if (adapterInfo.DeviceInfoList.Count > 0)
                AdapterInfoList.Add(adapterInfo);
        }
    }

    /// <summary>The types the caps allow, best first, each kept only if the app's callback confirms it.</summary>
    private void AddVertexProcessingTypes(Caps caps, DeviceCombo combo)
    {
        ArrayList candidates = new ArrayList();
        if (caps.DeviceCaps.SupportsHardwareTransformAndLight)
        {
            if (caps.DeviceCaps.SupportsPureDevice)
                candidates.Add(VertexProcessingType.PureHardware);
            candidates.Add(VertexProcessingType.Hardware);
            candidates.Add(VertexProcessingType.Mixed);
        }
        candidates.Add(VertexProcessingType.Software);
        foreach (VertexProcessingType type in candidates)
            if (ConfirmDeviceCallback == null || ConfirmDeviceCallback(caps, type, combo.AdapterFormat, combo.BackBufferFormat))
                combo.VertexProcessingTypeList.Add(type);
    }

    private static int DepthBits(DepthFormat format)
    {
        switch (format)
        {
            case DepthFormat.D32: return 32;
            case DepthFormat.D24S8:
            case DepthFormat.D24X8: return 24;
            case DepthFormat.D16: return 16;
            default: return 0;
        }
    }

    private static int StencilBits(DepthFormat format)
    {
        return format == DepthFormat.D24S8 ? 8 : 0;
    }
}
