/*
 * Declares drawing options: color-key transparency modes, treatment fill styles (solid, hatched,
 * dotted, outlined, translucent, textured or none) and treatment pen thickness.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Rallato.Chart.Engine3D
{
    public enum TransparencyMode
    {
        ColorKeyTransparent,
        ColorKeyOpaque
    }


    public enum TreatmentFillType
    {
        Solid,
        Hatched,
        Dotted,
        Outlined,
        SolidTranslucent,
        HatchedTexture,
        DottedTexture,
        None
    }

    public enum TreatmentPenType
    {
        Thick,
        Thin
    }
}
