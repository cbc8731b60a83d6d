/*
 * Declares the enumerations that describe tooth drawing: treatment kinds, the order of adornment
 * textures and implant models, tooth side, arch and quadrant, dentition state, and numbered paint
 * parts.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Windows.Forms;
using Rallato.Chart.Engine3D;

namespace Rallato.Chart.Engine3D
{
    internal enum ToothTreatmentType
    {
        TP,
        Complete,
        Existing,
        ExistO,
        Condition
    };

    public enum eAdornmentTextureOrder
    {
        BRIDGE_TREATMENT_PLAN,
        BRIDGE_COMPLETED,
        BRIDGE_EXISTING,
        BRIDGE_EXISTING_OTHER,
        IMPLANT_SCREW,
        IMPLANT_BLADE
    }

    /// <summary>
    /// Tooth position side
    /// </summary>
    internal enum ToothPositionSide
    {
        Undefined,
        Left,
        Right
    }

    /// <summary>
    /// Tooth position arch
    /// </summary>
    internal enum ToothPositionArch
    {
        Undefined,
        Upper,
        Lower
    }

    /// <summary>
    /// Tooth position quad
    /// </summary>
    internal enum ToothPositionQuad
    {
        Undefined,
        UL,
        UR,
        LR,
        LL
    }

    /// <summary>
    /// Tooth dentition state
    /// </summary>
    internal enum ToothDentition
    {
        Permanent,
        Primary,
        Toggle
    }

    /// <summary>
    /// The five adornment kinds are numbered 0 to 4 in this order, and NOT_TOOTH_TYPE comes last as
    /// 5.
    /// </summary>
    public enum Etooth_Adornments { CROWN = 0, ROOT, BRIDGE
                                    , IMPLANT_SCREW, IMPLANT_BLADE, NOT_TOOTH_TYPE}

    /// <summary>
    /// Screw and blade each have a top and a bottom entry, numbered 0 to 3 in the order shown.
    /// </summary>
    public enum EImplantOrder { SCREW_TOP = 0, SCREW_BOTTOM, BLADE_TOP, BLADE_BOTTOM};

    /// <summary>
    /// Tooth paint part enum
    /// </summary>
    internal enum ToothPaintParts
    {
        /// <summary>
        /// Paint part values start at 501 and the members after it count up, so Occlusal is 502 and
        /// LingualRoot is 505.
        /// </summary>
        Lingual = 501,
        Occlusal,
        FacialRoot,
        FacialCrown,
        LingualRoot
    }
}
