/*
 * Converts surface-restoration enum values to short codes and back. Pit and cusp variants share
 * one code, so parsing needs `isPit` to choose between them. Unrecognised input in either
 * direction gives an empty string or `None`.
 */
using System;

namespace Rallato.Common.Progress
{
    public static class RestorationEnumsExtensionHelper
    {
        /// <summary>
        /// Only values equal to one listed member produce a code; every other value returns an
        /// empty string. For example, `MesiobuccalCusp` gives "MB", the same code as
        /// `MesiobuccalPit`.
        /// </summary>
        public static string ShortStringValue(this ESurfaceRestorationFlags eRestorationFlag)
        {
            switch (eRestorationFlag)
            {
                case ESurfaceRestorationFlags.MesialPit:
                    return "M";
                case ESurfaceRestorationFlags.DistalPit:
                    return "D";
                case ESurfaceRestorationFlags.MesiobuccalPit:
                case ESurfaceRestorationFlags.MesiobuccalCusp:
                    return "MB";
                case ESurfaceRestorationFlags.MesiolingualPit:
                case ESurfaceRestorationFlags.MesiolingualCusp:
                    return "ML";
                case ESurfaceRestorationFlags.DistobuccalPit:
                case ESurfaceRestorationFlags.DistobuccalCusp:
                    return "DB";
                case ESurfaceRestorationFlags.DistolingualPit:
                case ESurfaceRestorationFlags.DistolingualCusp:
                    return "DL";
            }
            return string.Empty;
        }

        /// <summary>
        /// Matching ignores case but not surrounding spaces, so "mb" parses while " MB" gives
        /// `None`. A null string throws on `ToUpperInvariant`. "M" and "D" have no cusp variant, so
        /// with `isPit` false they return `None`. Round trip: `MesiobuccalCusp` → "MB" → (`isPit`
        /// false) → `MesiobuccalCusp`.
        /// </summary>
        public static ESurfaceRestorationFlags ParseShortRestorationFlagString(this string restorationString, bool isPit)
        {
            switch (restorationString.ToUpperInvariant())
            {
                case "M":
                    return isPit ? ESurfaceRestorationFlags.MesialPit : ESurfaceRestorationFlags.None;
                case "D":
                    return isPit ? ESurfaceRestorationFlags.DistalPit : ESurfaceRestorationFlags.None;
                case "MB":
                    return isPit ? ESurfaceRestorationFlags.MesiobuccalPit : ESurfaceRestorationFlags.MesiobuccalCusp;
                case "ML":
                    return isPit ? ESurfaceRestorationFlags.MesiolingualPit : ESurfaceRestorationFlags.MesiolingualCusp;
                case "DB":
                    return isPit ? ESurfaceRestorationFlags.DistobuccalPit : ESurfaceRestorationFlags.DistobuccalCusp;
                case "DL":
                    return isPit ? ESurfaceRestorationFlags.DistolingualPit : ESurfaceRestorationFlags.DistolingualCusp;
            }
            return ESurfaceRestorationFlags.None;
        }
    }
}
