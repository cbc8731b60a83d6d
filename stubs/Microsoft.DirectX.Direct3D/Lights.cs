// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D.dll): lights, materials and colour values,
// kept as set (no renderer lights anything).
using System.Collections.Generic;
using Microsoft.DirectX;

namespace Microsoft.DirectX.Direct3D
{
    public enum LightType { Point = 1, Directional = 3 }

    /// <summary>A colour as four floats (Direct3D's D3DCOLORVALUE).</summary>
    public struct ColorValue
    {
        public float Red;
        public float Green;
        public float Blue;
        public float Alpha;

        public ColorValue(float r, float g, float b) : this(r, g, b, 1.0f) { }

        public ColorValue(float r, float g, float b, float a) { Red = r; Green = g; Blue = b; Alpha = a; }
    }

    /// <summary>The colours a surface reflects.</summary>
    public struct Material
    {
        public ColorValue AmbientColor { get; set; }
        public ColorValue DiffuseColor { get; set; }
    }

    public class Light
    {
        public LightType Type { get; set; } = LightType.Directional;
        public Vector3 Position { get; set; }
        public Vector3 Direction { get; set; }
        public ColorValue DiffuseColor { get; set; }
        public ColorValue AmbientColor { get; set; }
        public float Range { get; set; }
        public float Attenuation0 { get; set; }
        public float Attenuation1 { get; set; }
        public float Attenuation2 { get; set; }
        public float InnerConeAngle { get; set; }
        public float OuterConeAngle { get; set; }
        public bool Enabled { get; set; }
    }

    /// <summary>The device's lights by index; a light is made the first time its index is used.</summary>
    public class LightsCollection
    {
        private readonly Dictionary<int, Light> lights = new Dictionary<int, Light>();

        public Light this[int index]
        {
            get
            {
                Light light;
                if (!lights.TryGetValue(index, out light))
                    lights[index] = light = new Light();
                return light;
            }
        }
    }
}
