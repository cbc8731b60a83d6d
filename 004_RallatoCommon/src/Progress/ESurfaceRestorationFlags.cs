/*
 * Bit flags for a tooth's restored pits, cusps and surfaces, stored as an int; every single-bit
 * member is a power of two up to 0x20000000, so all of them fit below the sign bit.
 */
using System;

namespace Rallato.Common.Progress
{
    [Flags]
    public enum ESurfaceRestorationFlags
    {
        None = 0x000
        , 
        MesialPit = 0x001
        , 
        DistalPit = 0x002
        , 
        MesiobuccalCusp = 0x004
        , 
        MesiolingualCusp = 0x008
        , 
        DistobuccalCusp = 0x010
        , 
        DistolingualCusp = 0x020
        , 
        MesiobuccalPit = 0x040
        , 
        MesiolingualPit = 0x080
        , 
        DistobuccalPit = 0x100
        , 
        DistolingualPit = 0x200
        , 
        /// <summary>
        /// Combines the six pit bits, 0x001|0x002|0x040|0x080|0x100|0x200 = 0x3C3; the four cusp
        /// bits from 0x004 to 0x020 are not part of it.
        /// </summary>
        AllPits = MesialPit | DistalPit | MesiobuccalPit | MesiolingualPit | DistobuccalPit | DistolingualPit
        , 
        /// <summary>
        /// Has the same bits as AllPits, 0x3C3, so both names stand for one value.
        /// </summary>
        OcclusalSurfaceReplacementPits = MesialPit | DistalPit | MesiobuccalPit | MesiolingualPit | DistobuccalPit | DistolingualPit
        , 
        /// <summary>
        /// The per-surface pit sets are mesial 0x0C0, distal 0x300, buccal 0x140 and lingual 0x280;
        /// (flags &amp; MesialSurfaceReplacementPits) != 0 holds when either mesial pit is set.
        /// </summary>
        MesialSurfaceReplacementPits = MesiobuccalPit | MesiolingualPit 
        , 
        DistalSurfaceReplacementPits = DistobuccalPit | DistolingualPit 
        , 
        BuccalSurfaceReplacementPits = MesiobuccalPit | DistobuccalPit 
        , 
        LingualSurfaceReplacementPits = MesiolingualPit | DistolingualPit
        ,
        // The surfaces restored or restored before (the 2D chart engine, 268, paints them apart).
        MesialRestored = 0x400
        , 
        /// <summary>
        /// Restored and pre-existing bits come in pairs from 0x400 to 0x80000, one pair per
        /// surface.
        /// </summary>
        MesialPreExisting = 0x800
        , 
        DistalRestored = 0x1000
        , 
        DistalPreExisting = 0x2000
        , 
        BuccalLingualIncisalRestored = 0x4000
        , 
        BuccalLingualIncisalPreExisting = 0x8000
        , 
        LingualPalatalRestored = 0x10000
        , 
        LingualPalatalPreExisting = 0x20000
        , 
        BuccalLabialRestored = 0x40000
        , 
        BuccalLabialPreExisting = 0x80000
        , 
        LabialSurface = 0x100000
        , 
        LingualSurface = 0x200000
        , 
        DistalSurface = 0x400000
        , 
        MesialSurface = 0x800000
        , 
        OcclusalSurface = 0x1000000
        , 
        DistoLingualSurface = 0x2000000
        , 
        MesiaLingualSurface = 0x4000000
        , 
        DistoLabialSurface = 0x8000000
        , 
        MesioLabialSurface = 0x10000000
        , 
        FacialSurface = 0x20000000
    }
}
