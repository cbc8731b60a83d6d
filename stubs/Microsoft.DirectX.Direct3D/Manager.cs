// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D.dll): the adapters and what they support.
// There is no graphics card: one adapter (the primary screen, 32-bit desktop format X8R8G8B8) offers
// a hardware and a reference device with the same capabilities (transform and lighting, 8 lights,
// linear and anisotropic filtering, alpha textures), 32-bit and 16-bit back buffers and the usual
// depth formats. The answers are worked out from those lists, not fixed per question.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    public enum Format { Unknown = 0, A8R8G8B8 = 21, X8R8G8B8 = 22, R5G6B5 = 23 }

    public enum DepthFormat { Unknown = 0, D32 = 71, D24S8 = 75, D24X8 = 77, D16 = 80 }

    public enum MultiSampleType { None = 0 }

    public enum SwapEffect { Discard = 1 }

    public enum PresentFlag { None = 0 }

    public enum PresentInterval { Default = 0, One = 1, Immediate = unchecked((int)0x80000000) }

    public enum ResourceType { Surface = 1 }

    public struct DisplayMode
    {
        public int Width;
        public int Height;
        public int RefreshRate;
        public Format Format;
    }

    public class AdapterInformation
    {
        internal AdapterInformation(int adapter) { Adapter = adapter; }

        public int Adapter { get; private set; }

        public DisplayMode CurrentDisplayMode
        {
            get
            {
                System.Drawing.Rectangle b = Screen.PrimaryScreen != null ? Screen.PrimaryScreen.Bounds : new System.Drawing.Rectangle(0, 0, 1024, 768);
                return new DisplayMode { Width = b.Width, Height = b.Height, RefreshRate = 60, Format = Format.X8R8G8B8 };
            }
        }
    }

    public class AdapterListCollection : IEnumerable
    {
        private readonly AdapterInformation[] adapters = { new AdapterInformation(0) };

        public int Count { get { return adapters.Length; } }
        public AdapterInformation this[int index] { get { return adapters[index]; } }
        public IEnumerator GetEnumerator() { return adapters.GetEnumerator(); }
    }

    public struct TextureCaps
    {
        public bool SupportsAlpha { get; internal set; }
        public bool SupportsAlphaPalette { get; internal set; }
    }

    public struct FilterCaps
    {
        public bool SupportsMinifyLinear { get; internal set; }
        public bool SupportsMinifyAnisotropic { get; internal set; }
        public bool SupportsMagnifyLinear { get; internal set; }
        public bool SupportsMagnifyAnisotropic { get; internal set; }
    }

    public struct DriverCaps
    {
        public bool SupportsCopyToVideoMemory { get; internal set; }
    }

    public struct DeviceCaps
    {
        public bool SupportsHardwareTransformAndLight { get; internal set; }
        public bool SupportsPureDevice { get; internal set; }
    }

    public struct Caps
    {
        public int AdapterOrdinal { get; internal set; }
        public DeviceType DeviceType { get; internal set; }
        public DeviceCaps DeviceCaps { get; internal set; }
        public TextureCaps TextureCaps { get; internal set; }
        public FilterCaps TextureFilterCaps { get; internal set; }
        public DriverCaps DriverCaps { get; internal set; }
        public int MaxActiveLights { get; internal set; }
    }

    public static class Manager
    {
        private static readonly AdapterListCollection adapters = new AdapterListCollection();
        private static readonly Format[] backBufferFormats = { Format.A8R8G8B8, Format.X8R8G8B8, Format.R5G6B5 };
        private static readonly DepthFormat[] depthFormats = { DepthFormat.D32, DepthFormat.D24S8, DepthFormat.D24X8, DepthFormat.D16 };

        public static AdapterListCollection Adapters { get { return adapters; } }

        private static void CheckDevice(int adapter, DeviceType deviceType)
        {
            if (adapter < 0 || adapter >= adapters.Count)
                throw new ArgumentOutOfRangeException("adapter");
            if (deviceType != DeviceType.Hardware && deviceType != DeviceType.Reference)
                throw new NotSupportedException("No " + deviceType + " device here.");
        }

        public static Caps GetDeviceCaps(int adapter, DeviceType deviceType)
        {
            CheckDevice(adapter, deviceType);
            return new Caps
            {
                AdapterOrdinal = adapter,
                DeviceType = deviceType,
                DeviceCaps = new DeviceCaps { SupportsHardwareTransformAndLight = true, SupportsPureDevice = deviceType == DeviceType.Hardware },
                TextureCaps = new TextureCaps { SupportsAlpha = true, SupportsAlphaPalette = false },
                TextureFilterCaps = new FilterCaps { SupportsMinifyLinear = true, SupportsMinifyAnisotropic = true, SupportsMagnifyLinear = true, SupportsMagnifyAnisotropic = true },
                DriverCaps = new DriverCaps { SupportsCopyToVideoMemory = true },
                MaxActiveLights = 8
            };
        }

        /// <summary>Whether a device of this type can show backBufferFormat on a display in displayFormat.</summary>
        public static bool CheckDeviceType(int adapter, DeviceType checkType, Format displayFormat, Format backBufferFormat, bool windowed)
        {
            CheckDevice(adapter, checkType);
            if (displayFormat != adapters[adapter].CurrentDisplayMode.Format)
                return false;
            return windowed ? Array.IndexOf(backBufferFormats, backBufferFormat) >= 0 : backBufferFormat == displayFormat || backBufferFormat == Format.A8R8G8B8;
        }

        /// <summary>Whether a surface of checkFormat can be used as render target (with blending) on this adapter format.</summary>
        public static bool CheckDeviceFormat(int adapter, DeviceType deviceType, Format adapterFormat, Usage usage, ResourceType resourceType, Format checkFormat)
        {
            CheckDevice(adapter, deviceType);
            if (adapterFormat != adapters[adapter].CurrentDisplayMode.Format || (usage & Usage.DepthStencil) != 0)
                return false;
            return Array.IndexOf(backBufferFormats, checkFormat) >= 0;
        }

        /// <summary>Whether a depth/stencil buffer of checkFormat can be made on this adapter format.</summary>
        public static bool CheckDeviceFormat(int adapter, DeviceType deviceType, Format adapterFormat, Usage usage, ResourceType resourceType, DepthFormat checkFormat)
        {
            CheckDevice(adapter, deviceType);
            if (adapterFormat != adapters[adapter].CurrentDisplayMode.Format || (usage & Usage.DepthStencil) == 0)
                return false;
            return Array.IndexOf(depthFormats, checkFormat) >= 0;
        }
    }
}
