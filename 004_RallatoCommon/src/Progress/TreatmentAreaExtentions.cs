/*
 * Turns a fixed-width ASCII area field into an additional-codes flag according to the treatment
 * area. Arch, sextant and quadrant areas each accept either a two-letter label or a two-digit
 * code, and map them by position onto a sequence of flag members. The other listed areas pass the
 * caller's `additionalCodes` through unchanged. An unlisted area throws.
 */
using System;
using System.Text;

namespace Rallato.Common.Progress
{
    public static class TreatmentAreaExtentions
    {
        public static EAdditionalCodesFlag ParseAdditionalCode(this byte[] surfaceString, EProcedureTreatmentArea treatmentArea, EAdditionalCodesFlag additionalCodes)
        {
            // `Trim('\0')` strips NUL padding from both ends; spaces are kept and matching below
            // is case-sensitive. For example, bytes "S3\0\0" become "S3". A null array throws in
            // `GetString`.
            var szSurf = Encoding.ASCII.GetString(surfaceString).Trim('\0');

            switch (treatmentArea)
            {
                //01 = UP
                //02 = LO
                case EProcedureTreatmentArea.Arch:
                    // For example, "02" or "LO" yields `EachAdditionalMap`. Any other text breaks
                    // out and reaches `NoAdditionInfo` at the end.
                    switch (szSurf)
                    {
                        case "UP":
                        case "01":
                            return EAdditionalCodesFlag.MapForNumberSurfaces;
                        case "LO":
                        case "02":
                            return EAdditionalCodesFlag.EachAdditionalMap;
                    }
                    break;

                //03 = S1
                //04 = S2
                //05 = S3
                //06 = S4
				//07 = S5
				//08 = S6
				case EProcedureTreatmentArea.Sextant:
                    // Positions map in order: for example, "S3" or "05" yields `MouthRangeTeeth`,
                    // and "S6" or "08" yields `ListMouthTeeth`.
                    switch (szSurf)
                    {
                        case "S1":
                        case "03":
                            return EAdditionalCodesFlag.MapForNumberSurfaces;
                        case "S2":
                        case "04":
                            return EAdditionalCodesFlag.EachAdditionalMap;
                        case "S3":
                        case "05":
                            return EAdditionalCodesFlag.MouthRangeTeeth;
                        case "S4":
                        case "06":
                            return EAdditionalCodesFlag.MouthRangeSelected;
                        case "S5":
                        case "07":
                            return EAdditionalCodesFlag.OpenEnded;
                        case "S6":
                        case "08":
                            return EAdditionalCodesFlag.ListMouthTeeth;
                    }
                    break;

                case EProcedureTreatmentArea.Quadrant:
                    // For example, "30" or "LL" yields `MouthRangeTeeth`; unmatched text falls
                    // through to `NoAdditionInfo`.
                    switch (szSurf)
                    {
                        //10 = UR
                        //20 = UL
                        //30 = LL
                        //40 = LR
                        case "UR":
                        case "10":
                            return EAdditionalCodesFlag.MapForNumberSurfaces;
                        case "UL":
                        case "20":
                            return EAdditionalCodesFlag.EachAdditionalMap;
                        case "LL":
                        case "30":
                            return EAdditionalCodesFlag.MouthRangeTeeth;
                        case "LR":
                        case "40":
                            return EAdditionalCodesFlag.MouthRangeSelected;
                    }

                    break;
                case EProcedureTreatmentArea.Surface:
                case EProcedureTreatmentArea.Tooth:
                case EProcedureTreatmentArea.Mouth:
                case EProcedureTreatmentArea.RootFlag:
                case EProcedureTreatmentArea.Other:
                    // The field bytes are ignored for these areas; the caller's flag is returned
                    // as is.
                    return additionalCodes;
                default:
                    throw new ArgumentOutOfRangeException("treatmentArea", treatmentArea, null);
            }
            // Reached only when an arch, sextant or quadrant field matched none of its codes.
            return EAdditionalCodesFlag.NoAdditionInfo;
        }
    }
}
