// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D.dll): the render, sampler and texture stage
// state managers of a device, kept as set (no renderer reads them).
using System.Collections.Generic;
using System.Drawing;

namespace Microsoft.DirectX.Direct3D
{
    public enum ShadeMode { Gouraud = 2 }

    public enum Blend { SourceAlpha = 5, InvSourceAlpha = 6 }

    public enum TextureFilter { Linear = 2, Anisotropic = 3 }

    [System.Flags]
    public enum ClearFlags { Target = 1, ZBuffer = 2 }

    public enum PrimitiveType { TriangleStrip = 5 }

    public class RenderStateManager
    {
        public ShadeMode ShadeMode { get; set; } = ShadeMode.Gouraud;
        public Color Ambient { get; set; } = Color.Black;
        public bool AlphaBlendEnable { get; set; }
        public bool AlphaTestEnable { get; set; }
        public Blend SourceBlend { get; set; }
        public Blend DestinationBlend { get; set; }
    }

    public class SamplerStateManager
    {
        public TextureFilter MinFilter { get; set; }
        public TextureFilter MagFilter { get; set; }
    }

    /// <summary>The sampler states by sampler index; made the first time an index is used.</summary>
    public class SamplerStateManagerCollection
    {
        private readonly Dictionary<int, SamplerStateManager> samplers = new Dictionary<int, SamplerStateManager>();

        public SamplerStateManager this[int index]
        {
            get
            {
                SamplerStateManager s;
                if (!samplers.TryGetValue(index, out s))
                    samplers[index] = s = new SamplerStateManager();
                return s;
            }
        }
    }

    /// <summary>The texture stage states of a device (no stage state is set by the callers).</summary>
    public class TextureStateManagerCollection
    {
    }
}
