using System;

namespace Rallato.Common.Progress
{
    [Flags]
    public enum ESurfaceRestorationFlags
    {
        /// <summary>
        /// Each pit or cusp has its own bit. AllPits and OcclusalSurfaceReplacementPits are the
        /// same value, 0x3C3, so a switch cannot name both; for example the mesial combination is
        /// 0x40 | 0x80 = 0xC0.
        /// </summary>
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
        AllPits = MesialPit | DistalPit | MesiobuccalPit | MesiolingualPit | DistobuccalPit | DistolingualPit
        , 
        OcclusalSurfaceReplacementPits = MesialPit | DistalPit | MesiobuccalPit | MesiolingualPit | DistobuccalPit | DistolingualPit
        , 
        MesialSurfaceReplacementPits = MesiobuccalPit | MesiolingualPit 
        , 
        DistalSurfaceReplacementPits = DistobuccalPit | DistolingualPit 
        , 
        BuccalSurfaceReplacementPits = MesiobuccalPit | DistobuccalPit 
        , 
        LingualSurfaceReplacementPits = MesiolingualPit | DistolingualPit
    }
}
