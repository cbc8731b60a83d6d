/*
 * Turns a procedure's stored location into display text: a comma-separated list of teeth or
 * ranges, a quadrant, sextant or arch code, or a single tooth range. Tooth numbers are rendered
 * through the practice's numbering system from the shared system cache, so that cache must be
 * loaded before calling. The treatment area picks the branch, and for tooth lists the
 * additional-codes flag must also match. Codes with no matching case produce an empty string.
 */
using Rallato.Common.Mouth;
using Rallato.Common.Progress;
using Rallato.POAssist;

namespace ClaimsManager.DataAccess
{
    public class ToothStringHelper
    {
        /// <summary>
        /// surfaceString is read only for tooth lists, and surfM only for quadrant, sextant and
        /// arch. rangeStart and rangeEnd are read only for the remaining areas, including Tooth
        /// without the list flag.
        /// </summary>
        public static string ToothStringFromByteArray(byte[] surfaceString, EProcedureTreatmentArea treatmentArea, EAdditionalCodesFlag additionalCodesFlag, short rangeStart, short rangeEnd, short surfM)
        {
            string toothString = string.Empty;
            if (treatmentArea == EProcedureTreatmentArea.Tooth && additionalCodesFlag == EAdditionalCodesFlag.ListMouthTeeth)
            {
                // Reads the bytes as (start, end) pairs and stops at a zero start or the end of
                // the array, so the array is expected to hold whole pairs. Example: {3, 3, 5, 8,
                // 0, 0} gives tooth 3, a comma, then the range 5-8, and stops at the zero pair.
                int i = 0;
                do
                {
                    int j = (int)surfaceString[i++];
                    int k = (int)surfaceString[i++];
                    if (j == 0)
                    {
                        break;
                    }
                    if (toothString.Length > 0)
                    {
                        toothString += ",";
                    }
                    // Equal bytes mean a single tooth; otherwise the pair is written as start-end.
                    if (j == k)
                    {
                        toothString += ((ERallatoToothNumber)((short)j)).StringValue(RallatoSysCache.Practice.ToothNumberingSystem);
                    }
                    else
                    {
                        toothString = $"{toothString}{((ERallatoToothNumber)((short)j)).StringValue(RallatoSysCache.Practice.ToothNumberingSystem)}-{((ERallatoToothNumber)((short)k)).StringValue(RallatoSysCache.Practice.ToothNumberingSystem)}";
                    }
                } while (i < surfaceString.Length);
            }
            else
            {
                if (treatmentArea == EProcedureTreatmentArea.Quadrant)
                {
                    // Quadrants 1 to 4 map to UR, UL, LL and LR; any other value leaves the string
                    // empty.
                    switch (surfM)
                    {
                        case 1:
                            toothString = "UR";
                            break;
                        case 2:
                            toothString = "UL";
                            break;
                        case 3:
                            toothString = "LL";
                            break;
                        case 4:
                            toothString = "LR";
                            break;
                    }
                }
                else
                {
                    if (treatmentArea == EProcedureTreatmentArea.Sextant)
                    {
                        // Sextants 1 to 6 map to S1 to S6; any other value leaves the string
                        // empty.
                        switch (surfM)
                        {
                            case 1:
                                toothString = "S1";
                                break;
                            case 2:
                                toothString = "S2";
                                break;
                            case 3:
                                toothString = "S3";
                                break;
                            case 4:
                                toothString = "S4";
                                break;
                            case 5:
                                toothString = "S5";
                                break;
                            case 6:
                                toothString = "S6";
                                break;
                        }
                    }
                    else
                    {
                        if (treatmentArea == EProcedureTreatmentArea.Arch)
                        {
                            // Arch 1 maps to UP and 2 to LO; any other value leaves the string
                            // empty.
                            switch (surfM)
                            {
                                case 1:
                                    toothString = "UP";
                                    break;
                                case 2:
                                    toothString = "LO";
                                    break;
                            }
                        }
                        else
                        {
                            // Reached for every other area, including Tooth when the list flag is
                            // not set. Equal bounds give one tooth; otherwise the text is
                            // start-end.
                            if (rangeStart == rangeEnd)
                            {
                                toothString += ((ERallatoToothNumber)((short)rangeStart)).StringValue(RallatoSysCache.Practice.ToothNumberingSystem);
                            }
                            else
                            {
                                toothString = $"{((ERallatoToothNumber)((short)rangeStart)).StringValue(RallatoSysCache.Practice.ToothNumberingSystem)}-{((ERallatoToothNumber)((short)rangeEnd)).StringValue(RallatoSysCache.Practice.ToothNumberingSystem)}";
                            }
                        }
                    }
                }
            }
            return toothString;
        }
    }
}
