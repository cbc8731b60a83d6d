/*
 * Converts between the tooth-number enumeration, tooth positions and the US and international text
 * notations, and classifies teeth by quadrant, sextant, arch and kind. ERallatoToothNumber has
 * four ranges: permanent, primary A–T, 32 permanent supernumeraries starting at
 * SuperNumeraryPMQ1Pos1, and primary supernumeraries A–T. ToothPosition folds all four onto
 * positions 1–32, placing primary teeth on 4–13 and 20–29. The classifiers then work on positions,
 * while StringValue and ParseToothNumberString use the same arithmetic to format and parse. Values
 * outside the known ranges yield Mouth, Invalid, Undefined, an empty string or "99" rather than an
 * exception.
 */
using System;
using System.Linq;

namespace Rallato.Common.Mouth
{
    /// <summary>
    /// This class is a collection of all sorts of extension and helper methods
    /// revolving around the tooth number enumarations and how to convert
    /// between them and others
    /// </summary>
    public static class MouthEnumExtensionHelper
    {
        /// <summary>
        /// Read once from the current region, when the class is first used.
        /// </summary>
        private static string ISO_NAME = System.Globalization.RegionInfo.CurrentRegion.ThreeLetterISORegionName;

        /// <summary>
        /// Gets the EToothPosition from a permant numbing system tooth value that is
        /// also used for the tooth position enumeration
        /// </summary>
        /// <param name="edtxToothNumber"></param>
        /// <returns></returns>
        public static EToothPosition ToothPosition(this ERallatoToothNumber edtxToothNumber)
        {
            // Permanent values are cast straight across, so the two enumerations must keep
            // matching underlying values in this range.
            if (edtxToothNumber >= ERallatoToothNumber.Position1
                && edtxToothNumber <= ERallatoToothNumber.LowerRightThirdBicuspid)
            {
                return (EToothPosition)edtxToothNumber;
            }
            else if (edtxToothNumber >= ERallatoToothNumber.PrimaryA
                && edtxToothNumber <= ERallatoToothNumber.PrimaryT)
            {
                // if PrimaryJ and earlier then this is the A-J serioes
                // otherwise the k-t series
                if (edtxToothNumber <= ERallatoToothNumber.PrimaryJ)
                {
                    // Primary A–J land on positions 4–13: PrimaryA gives 0 + 4 = 4, and PrimaryJ
                    // gives 9 + 4 = 13.
                    return (EToothPosition)(((ERallatoToothNumber)
                        (edtxToothNumber - ERallatoToothNumber.PrimaryA) + 4));
                }
                else
                {
                    // The offset is still counted from PrimaryA, so PrimaryK gives 10 + 10 = 20
                    // and PrimaryT gives 19 + 10 = 29.
                    return (EToothPosition)(((ERallatoToothNumber)
                        (edtxToothNumber - ERallatoToothNumber.PrimaryA) + 10));
                }
            }
            else if (edtxToothNumber >= ERallatoToothNumber.SuperNumeraryPMQ1Pos1
                && edtxToothNumber <= ERallatoToothNumber.SuperNumeraryPMQ1Pos1 + 31)
            {
                // The 32 permanent supernumeraries keep their order: SuperNumeraryPMQ1Pos1 is
                // position 1, and SuperNumeraryPMQ1Pos1 + 4 is position 5.
                return (EToothPosition)(((ERallatoToothNumber)
                    (edtxToothNumber - ERallatoToothNumber.SuperNumeraryPMQ1Pos1) + 1));
            }
            else if (edtxToothNumber >= ERallatoToothNumber.SuperNumeraryPQ1PositionA
                && edtxToothNumber <= ERallatoToothNumber.SuperNumeraryPQ1PositionT)
            {
                // this is two groups
                if (edtxToothNumber <= ERallatoToothNumber.SuperNumeraryPQ1PositionJ)
                {
                    // Same offsets as the primary series, so a supernumerary letter shares its
                    // primary letter's position: SuperNumeraryPQ1PositionA + 2 and PrimaryC both
                    // give 6.
                    return (EToothPosition)(((ERallatoToothNumber)
                        (edtxToothNumber - ERallatoToothNumber.SuperNumeraryPQ1PositionA) + 4));
                }
                else
                {
                    return (EToothPosition)(((ERallatoToothNumber)
                        (edtxToothNumber - ERallatoToothNumber.SuperNumeraryPQ1PositionA) + 10));
                }
            }
            else
            {
                // Values outside all four ranges have no position.
                return EToothPosition.Invalid;
            }
            
            
        }

        /// <summary>
        /// Gets the EMouthQuadrant enumeration from tooth position value
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public static EMouthQuadrant Quadrant(this EToothPosition toothPosition)
        {
            // upper right contains 8 .. 1
            if (toothPosition <= EToothPosition.Position8)
            {
                // Only upper bounds are tested, so any value at or below Position8 counts as
                // UpperRight; RangeValid tells whether a position is really in 1–32.
                return EMouthQuadrant.UpperRight;
            }
            // upper left contains 9 .. 16
            else if (toothPosition <= EToothPosition.Position16)
            {
                return EMouthQuadrant.UpperLeft;
            }
            // lower left contains 17 .. 24
            else if (toothPosition <= EToothPosition.Position24)
            {
                return EMouthQuadrant.LowerLeft;
            }
            // lower right contains 25 .. 32
            else if (toothPosition <= EToothPosition.Position32)
            {
                return EMouthQuadrant.LowerRight;
            }
            else
            {
                // Reached only for values above Position32.
                return EMouthQuadrant.Invalid;
            }
        }

        /// <summary>
        /// Gets the EMouthSextant enumeration from tooth position enumeration
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public static EMouthSextant Sextant(this EToothPosition toothPosition)
        {
            // sextant one 5 .. 1
            if (toothPosition <= EToothPosition.Position5)
            {
                // The boundaries are 5, 11, 16, 21, 27 and 32; for example, Position6 is the first
                // of Two and Position22 the first of Five. Any value at or below Position5 returns
                // One.
                return EMouthSextant.One;
            }
            // sextant two 11 .. 6
            else if (toothPosition <= EToothPosition.Position11)
            {
                return EMouthSextant.Two;
            }
            // sextant three 12 .. 16
            else if (toothPosition <= EToothPosition.Position16)
            {
                return EMouthSextant.Three;
            }
            // sextant four 21 .. 17
            else if (toothPosition <= EToothPosition.Position21)
            {
                return EMouthSextant.Four;
            }
            // sextant five 22 .. 27
            else if (toothPosition <= EToothPosition.Position27)
            {
                return EMouthSextant.Five;
            }
            // sextant six 28 .. 32
            else if (toothPosition <= EToothPosition.Position32)
            {
                return EMouthSextant.Six;
            }
            else
            {
                // Reached only for values above Position32.
                return EMouthSextant.Invalid;
            }
        }

        /// <summary>
        /// Gets the EMouthArch enumeration from a tooth position number
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public static EMouthArch Arch(this EToothPosition toothPosition)
        {
            // in this system maxillary is 1 .. 16
            if (toothPosition <= EToothPosition.Position16)
            {
                // Position16 is the split, and every value above it, even past Position32, returns
                // Mandibullary.
                return EMouthArch.Maxillary;
            }
            else
            {
                return EMouthArch.Mandibullary;
            }
        }

        /// <summary>
        /// Get the Mouth Position of a position from tooth position
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public static EMouthPosition MouthPosition(this EToothPosition toothPosition)
        {
            EMouthPosition pos = EMouthPosition.Undefined;
            EMouthSextant sext = toothPosition.Sextant();
            // Sextants Two and Five (positions 6–11 and 22–27) are Anterior, and the other four
            // are Posterior. For example, Position8 falls in Two and is Anterior, while Position3
            // falls in One and is Posterior; an Invalid sextant leaves Undefined.
            switch (sext)
            {
                case EMouthSextant.Two:
                case EMouthSextant.Five:
                    {
                        pos = EMouthPosition.Anterior;
                        break;
                    }

                case EMouthSextant.One:
                case EMouthSextant.Three:
                case EMouthSextant.Four:
                case EMouthSextant.Six:
                    {
                        pos = EMouthPosition.Posterior;
                        break;
                    }

                default:
                    break;
            }


            return pos;
        }

        /// <summary>
        /// check validity range sanity for arch, sextant, quadrant
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public static bool RangeValid(this EToothPosition toothPosition)
        {
            // Quadrant, Sextant and Arch test only upper bounds, so this is the check that a
            // position lies within 1–32.
            if (toothPosition >= EToothPosition.Position1 && toothPosition <= EToothPosition.Position32)
            {
                return true;

            }

            return false;
        }

        /// <summary>
        /// Gets an ERallatoToothNumber from and EToothPosition
        /// </summary>
        /// <param name="toothPosition"></param>
        /// <returns></returns>
        public static ERallatoToothNumber RallatoToothNumber(this EToothPosition toothPosition, EDentitionState estate)
        {
            // Mouth is returned for an unknown dentition state and for positions that have no
            // tooth in the chosen state.
            ERallatoToothNumber rallatoNum = ERallatoToothNumber.Mouth;
            switch (estate)
            {
                case EDentitionState.Primary:
                    {
                        // Primary teeth exist only on positions 4–13 and 20–29; the exclusive
                        // bounds Position3 and Position14 select 4–13.
                        if (toothPosition > EToothPosition.Position3
                            && toothPosition < EToothPosition.Position14)
                        {
                            // Reverses ToothPosition: position 4 gives PrimaryA, and position 13
                            // gives PrimaryA + 9.
                            rallatoNum = ((ERallatoToothNumber)(((short)(toothPosition - 4)) + (short)ERallatoToothNumber.PrimaryA));
                        }
                        else if (toothPosition > EToothPosition.Position19
                            && toothPosition < EToothPosition.Position30)
                        {
                            // Position 20 gives PrimaryK, and position 29 gives PrimaryK + 9.
                            rallatoNum = ((ERallatoToothNumber)(((short)(toothPosition - 20)) + ERallatoToothNumber.PrimaryK));
                        }
                        break;
                    }

                case EDentitionState.PrimarySuperNumerary:
                    {
                        if (toothPosition > EToothPosition.Position3
                            && toothPosition < EToothPosition.Position14)
                        {
                            // Same mapping onto the primary supernumerary series, counted from
                            // SuperNumeraryPQ1PositionA and SuperNumeraryPQ1PositionK.
                            rallatoNum = ((ERallatoToothNumber)(((short)(toothPosition - 4)) + (short)ERallatoToothNumber.SuperNumeraryPQ1PositionA));
                        }
                        else if (toothPosition > EToothPosition.Position19
                            && toothPosition < EToothPosition.Position30)
                        {
                            rallatoNum = ((ERallatoToothNumber)(((short)(toothPosition - 20)) + ERallatoToothNumber.SuperNumeraryPQ1PositionK));
                        }
                        break;
                    }

                case EDentitionState.Permanent:
                    {
                        // Direct cast without a range check, mirroring the one-to-one mapping in
                        // ToothPosition.
                        rallatoNum = (ERallatoToothNumber)toothPosition;
                        break;
                    }

                case EDentitionState.PermamentSuperNumerary:
                    {
                        // Position 1 gives SuperNumeraryPMQ1Pos1, and position 32 gives
                        // SuperNumeraryPMQ1Pos1 + 31; the input is not range-checked.
                        rallatoNum = (ERallatoToothNumber)(((short)(toothPosition - 1)) + (short)ERallatoToothNumber.SuperNumeraryPMQ1Pos1);
                        break;
                    }

                default:
                    break;
            }

            return rallatoNum;
        }

        /// <summary>
        /// Get the dentition state of an ERallatoToothNumber
        /// </summary>
        /// <param name="edtxToothNumber"></param>
        /// <returns></returns>
        public static EDentitionState DentitionState(this ERallatoToothNumber edtxToothNumber)
        {
            // The ranges are tested in the same order as in ToothPosition, and a value in none of
            // them stays Undefined.
            EDentitionState estate = EDentitionState.Undefined;
            if (edtxToothNumber >= ERallatoToothNumber.Position1
                && edtxToothNumber <= ERallatoToothNumber.LowerRightThirdBicuspid)
            {
                estate = EDentitionState.Permanent;
            }
            else if (edtxToothNumber >= ERallatoToothNumber.PrimaryA
                && edtxToothNumber <= ERallatoToothNumber.PrimaryT)
            {
                estate = EDentitionState.Primary;
            }
            else if (edtxToothNumber >= ERallatoToothNumber.SuperNumeraryPMQ1Pos1
                && edtxToothNumber <= ERallatoToothNumber.SuperNumeraryPMQ1Pos1 + 31)
            {
                estate = EDentitionState.PermamentSuperNumerary;
            }
            else if (edtxToothNumber >= ERallatoToothNumber.SuperNumeraryPQ1PositionA
                && edtxToothNumber <= ERallatoToothNumber.SuperNumeraryPQ1PositionT)
            {
                estate = EDentitionState.PrimarySuperNumerary;
            }

            return estate;
        }

        /// <summary>
        /// Is this a molar
        /// </summary>
        /// <param name="edtxToothNumber"></param>
        /// <returns></returns>
        public static bool IsMolar(this ERallatoToothNumber edtxToothNumber)
        {
            bool isMolar = false;
            EDentitionState estate = edtxToothNumber.DentitionState();
            EToothPosition pos = edtxToothNumber.ToothPosition();
            // Both the state and the position are needed, because the same position holds
            // different teeth in the permanent and primary series.
            if (estate == EDentitionState.Permanent
                || estate == EDentitionState.PermamentSuperNumerary)
            {
                // Permanent and permanent supernumerary molars sit on positions 1–3, 14–19 and
                // 30–32.
                if (pos <= EToothPosition.Position3
                    || (pos >= EToothPosition.Position14 && pos <= EToothPosition.Position19)
                    || (pos >= EToothPosition.Position30))
                {
                    isMolar = true;
                }
            }
            else
            {
                // Every other state takes this branch. Primary teeth use only positions 4–13 and
                // 20–29, and the molars among them are 4–5, 12–13, 20–21 and 28–29. For example,
                // PrimaryA at position 4 is a molar, while PrimaryC at position 6 is not.
                if (pos <= EToothPosition.Position5
                    || (pos >= EToothPosition.Position12 && pos <= EToothPosition.Position21)
                    || (pos >= EToothPosition.Position28))
                {
                    isMolar = true;
                }
            }

            return isMolar;
        }

        /// <summary>
        /// Is this a bicuspid
        /// </summary>
        /// <param name="edtxToothNumber"></param>
        /// <returns></returns>
        public static bool IsBicuspid(this ERallatoToothNumber edtxToothNumber)
        {
            bool isBicuspid = false;
            EDentitionState estate = edtxToothNumber.DentitionState();
            // Only permanent and permanent supernumerary teeth can be bicuspids, so primary values
            // always return false.
            if (estate == EDentitionState.Permanent
                || estate == EDentitionState.PermamentSuperNumerary)
            {
                EToothPosition pos = edtxToothNumber.ToothPosition();
                // Positions 4–5, 12–13, 20–21 and 28–29 are the same positions that count as
                // primary molars.
                if (pos == EToothPosition.Position4
                    || pos == EToothPosition.Position5
                    || pos == EToothPosition.Position12
                    || pos == EToothPosition.Position13
                    || pos == EToothPosition.Position20
                    || pos == EToothPosition.Position21
                    || pos == EToothPosition.Position28
                    || pos == EToothPosition.Position29)
                {
                    isBicuspid = true;
                }
            }

            return isBicuspid;
        }

        /// <summary>
        /// Is this an incisor
        /// </summary>
        /// <param name="edtxToothNumber"></param>
        /// <returns></returns>
        public static bool IsIncisor(this ERallatoToothNumber edtxToothNumber)
        {
            EToothPosition pos = edtxToothNumber.ToothPosition();
            // There is no dentition check, so positions 6–11 and 22–27 count in every series;
            // PrimaryC at position 6 and permanent position 6 both return true.
            if ( (pos >= EToothPosition.Position6 && pos <= EToothPosition.Position11)
                || (pos >= EToothPosition.Position22 && pos <= EToothPosition.Position27))
            {
                return true;
            }

            return false;
        }

        public static bool IsSupernumerary(this ERallatoToothNumber edtxToothNumber)
        {
            // True for the single SuperNumeraryInternational value and for both supernumerary
            // ranges: 32 permanent values and the primary letters A–T.
            if (edtxToothNumber == ERallatoToothNumber.SuperNumeraryInternational
                || (edtxToothNumber >= ERallatoToothNumber.SuperNumeraryPMQ1Pos1 && edtxToothNumber <= ERallatoToothNumber.SuperNumeraryPMQ1Pos1 + 31)
                || (edtxToothNumber >= ERallatoToothNumber.SuperNumeraryPQ1PositionA && edtxToothNumber <= ERallatoToothNumber.SuperNumeraryPQ1PositionT))
            {
                return true;
            }

            return false;
        }

        public static bool IsSupernumeraryPrimary(this ERallatoToothNumber edtxToothNumber)
        {
            // Only the primary supernumerary letters from SuperNumeraryPQ1PositionA to
            // SuperNumeraryPQ1PositionT count.
            if (edtxToothNumber >= ERallatoToothNumber.SuperNumeraryPQ1PositionA && edtxToothNumber <= ERallatoToothNumber.SuperNumeraryPQ1PositionT)
            {
                return true;
            }

            return false;

        }

        /// <summary>
        /// Gets a tooth number from a tooth string
        /// </summary>
        /// <param name="toothString"></param>
        /// <returns></returns>
        public static ERallatoToothNumber GetPostionFromToothString(this String toothString)
        {
            // Null, blank or unrecognised text returns Mouth.
            ERallatoToothNumber toothNumber = ERallatoToothNumber.Mouth;
            if (!string.IsNullOrWhiteSpace(toothString))
            {
                int numberValue = 0;
                if (int.TryParse(toothString, out numberValue))
                {
                    // Numbers 1–32 are cast directly, and any other number, such as 51, leaves
                    // Mouth.
                    if (numberValue >= 1 && numberValue <= 32)
                    {
                        toothNumber = (ERallatoToothNumber)numberValue;
                    }
                }
                else if (toothString.Length == 1)
                {
                    // Only one-character strings are tried as letters, and case is ignored.
                    char tooth = toothString.ToUpper()[0];
                    if (tooth >= 'A' && tooth <= 'J')
                    {
                        // Letters yield position values, not Primary members: 'A' is 65, so 65 -
                        // 61 = 4, and 'J' gives 13.
                        toothNumber = (ERallatoToothNumber)((short)tooth - 61);
                    }
                    else if (tooth >= 'K' && tooth <= 'T')
                    {
                        // 'K' is 75, so 75 - 55 = 20, and 'T' gives 29, matching the positions
                        // ToothPosition gives primary K–T.
                        toothNumber = (ERallatoToothNumber)((short)tooth - 55);
                    }

                }
            }

            return toothNumber;
        }


        /// <summary>
        /// Gets the US Number string for a tooth number
        /// </summary>
        /// <param name="eToothNumber"></param>
        /// <returns></returns>
        private static string GetUSToothNum(ERallatoToothNumber eToothNumber)
        {
            // Values outside all four ranges produce the empty string.
            string toothNumberString = string.Empty;

            if (eToothNumber >= ERallatoToothNumber.PrimaryA && eToothNumber <= ERallatoToothNumber.PrimaryT)
            {
                // The offset from PrimaryA becomes a letter: PrimaryA + 2 gives 2 + 'A', which is
                // "C".
                char up = (char)((short)eToothNumber - (short)ERallatoToothNumber.PrimaryA);
                up = (char)(up + 'A');
                toothNumberString = up.ToString();
            }
            else if (eToothNumber >= ERallatoToothNumber.SuperNumeraryPQ1PositionA 
                && eToothNumber <= ERallatoToothNumber.SuperNumeraryPQ1PositionT)
            {
                char up = (char)((short)eToothNumber - (short)ERallatoToothNumber.SuperNumeraryPQ1PositionA);
                up = (char)(up + 'A');
                // Primary supernumerary letters get an S suffix; for example,
                // SuperNumeraryPQ1PositionA + 2 gives "CS".
                toothNumberString = string.Format("{0}S", up);
            }
            else if (eToothNumber >= ERallatoToothNumber.Position1 && eToothNumber <= ERallatoToothNumber.LowerRightThirdBicuspid)
            {
                short toothNumber = (short)((short)eToothNumber - (short)ERallatoToothNumber.Position1);
                // Position1 gives "1", and Position1 + 31 gives "32".
                toothNumber += 1;
                toothNumberString = "";
                toothNumberString += toothNumber.ToString();
            }
            else if (eToothNumber >= ERallatoToothNumber.SuperNumeraryPMQ1Pos1 &&
                   eToothNumber <= ERallatoToothNumber.SuperNumeraryPMQ1Pos1 + 31)
            {
                short toothNumber = (short)((short)eToothNumber - (short)ERallatoToothNumber.SuperNumeraryPMQ1Pos1);
                // Permanent supernumeraries are numbered from 51: SuperNumeraryPMQ1Pos1 gives
                // "51", and the last of the 32 gives "82".
                toothNumber += 51;
                toothNumberString = "";
                toothNumberString += toothNumber.ToString();
            }

            return toothNumberString;
        }

        /// <summary>
        /// Gets the international string for a tooth number
        /// </summary>
        /// <param name="eToothNumber"></param>
        /// <returns></returns>
        private static string GetIntlToothNum(ERallatoToothNumber eToothNumber)
        {
            // Builds a two-digit string in which the tens digit names the quadrant and the units
            // digit counts from the midline; 99 is the default for values that fit no quadrant.
            short toothNumber = 99;
            short mouthOffset = 0;
            short primaryOffset = 0;
            EToothPosition toothPosition = eToothNumber.ToothPosition();
            EDentitionState denti = eToothNumber.DentitionState();
            if (denti == EDentitionState.Primary)
            {
                // Adding 40 moves primary quadrant digits from 1–4 to 5–8.
                primaryOffset = 40;
            }
            else if (denti == EDentitionState.Permanent)
            {
                primaryOffset = 0;
            }
            else
            {
                // Supernumerary and unrecognised values get no tooth digit. In the Canada business
                // rule region they become the quadrant digit followed by 9; otherwise they become
                // "99".
                if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
                {
                    switch (toothPosition.Quadrant())
                    {
                        case EMouthQuadrant.UpperRight:
                            {
                                // SuperNumeraryInternational in the upper right quadrant falls
                                // through to "99" instead of "19".
                                if (eToothNumber != ERallatoToothNumber.SuperNumeraryInternational)
                                {
                                    return "19";
                                }
                                break;
                            }

                        case EMouthQuadrant.UpperLeft:
                            {
                                return "29";
                            }

                        case EMouthQuadrant.LowerLeft:
                            {
                                return "39";
                            }

                        case EMouthQuadrant.LowerRight:
                            {
                                return "49";
                            }
                    }
                }

                return "99";
            }

            switch (toothPosition.Quadrant())
            {
                case EMouthQuadrant.UpperRight:
                    {
                        mouthOffset = 10;
                        // Counting from the midline, position 3 gives 0 + 10 + (9 - 3) = 16, and
                        // position 8 gives 11. PrimaryA at position 4 gives 40 + 10 + 5 = 55.
                        toothNumber = (short)((short)primaryOffset + (short)mouthOffset + (short)(9 - (int)toothPosition));
                        break;
                    }

                case EMouthQuadrant.UpperLeft:
                    {
                        mouthOffset = 20;
                        // Position 9 gives 20 + 1 = 21, and position 14 gives 26.
                        toothNumber = (short)((short)primaryOffset + (short)mouthOffset + (short)((short)toothPosition - 8));
                        break;
                    }

                case EMouthQuadrant.LowerLeft:
                    {
                        mouthOffset = 30;
                        // Position 19 gives 30 + (25 - 19) = 36, and position 24 gives 31.
                        // PrimaryK at position 20 gives 40 + 30 + 5 = 75.
                        toothNumber = (short)((short)primaryOffset + (short)mouthOffset + (short)(25 - (int)toothPosition));
                        break;
                    }

                case EMouthQuadrant.LowerRight:
                    {
                        mouthOffset = 40;
                        // Position 25 gives 41, and position 30 gives 40 + 6 = 46.
                        toothNumber = (short)((short)primaryOffset + (short)mouthOffset + (short)((short)toothPosition - 24));
                        break;
                    }

                default:
                    // Quadrant returns Invalid only for positions above Position32, and these map
                    // to "99".
                    return "99";
            }

            return toothNumber.ToString();
        }

        /// <summary>
        /// Gets a String value from ERallatoToothNumber
        /// </summary>
        /// <param name="edtxToothNumber"></param>
        /// <param name="system"></param>
        /// <returns></returns>
        public static string StringValue(this ERallatoToothNumber edtxToothNumber, EToothNumberingSystem system)
        {
            if (system == EToothNumberingSystem.US)
            {
                return GetUSToothNum(edtxToothNumber);
            }
            else if (system == EToothNumberingSystem.International)
            {
                return GetIntlToothNum(edtxToothNumber);
            }

            // Any other numbering system gives the empty string.
            return string.Empty;
        }

        /// <summary>
        /// Parses a tooth valua into the appropriate ERallatoToothNumber value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="system"></param>
        /// <returns></returns>
        public static ERallatoToothNumber ParseToothNumberString(this string value, EToothNumberingSystem system)
        {
            ERallatoToothNumber eTooth = ERallatoToothNumber.Mouth;
            // The value must not be null, since ToUpper on null throws NullReferenceException;
            // case and surrounding whitespace are ignored.
            string upper = value.ToUpper().Trim();
            int parsed = -1;
            if (!int.TryParse(upper, out parsed))
            {
                // Non-numeric text is always read as a US primary letter, whatever system is
                // passed, so "c" and "cs" parse the same in both modes.
                eTooth = ParseUSPrimaryToothNumberString(upper);
            }
            else if (system == EToothNumberingSystem.US)
            {
                // In US numbering, 1–32 are permanent teeth and 51–82 are permanent
                // supernumeraries.
                eTooth = ParseUSPermToothNumberString(parsed);
            }
            else
            {
                // Every system value other than US is treated as international.
                eTooth = ParseInternationalToothNumberString(parsed);
            }

            return eTooth;
        }

        /// <summary>
        /// Parses a US primary/superprimary tooth string into an
        /// ERallatoToothNumber value
        /// </summary>
        /// <param name="parseMe"></param>
        /// <returns></returns>
        private static ERallatoToothNumber ParseUSPrimaryToothNumberString(string parseMe)
        {
            // Only a single letter, or a letter followed by S, is accepted; anything else gives
            // Mouth.
            if (parseMe.Length == 1)
            {
                // primary
                if (parseMe[0] >= 'A' && parseMe[0] <= 'T')
                {
                    // "B" gives PrimaryA + 1.
                    return (ERallatoToothNumber)(((int)ERallatoToothNumber.PrimaryA)
                        + ((int)parseMe[0] - (int)'A'));
                }
            }
            else if (parseMe.Length == 2 && parseMe[1] == 'S')
            {
                // super primary
                if (parseMe[0] >= 'A' && parseMe[0] <= 'T')
                {
                    // "BS" gives SuperNumeraryPQ1PositionA + 1; letters past T, such as "US", fall
                    // through to Mouth.
                    return (ERallatoToothNumber)(((int)ERallatoToothNumber.SuperNumeraryPQ1PositionA)
                        + ((int)parseMe[0] - (int)'A'));
                }
            }

            // if we get here the case is not satisfied
            return ERallatoToothNumber.Mouth;
        }

        /// <summary>
        /// Parses thte permanent US tooth string into a tooth number
        /// </summary>
        /// <param name="parsedInt"></param>
        /// <returns></returns>
        private static ERallatoToothNumber ParseUSPermToothNumberString(int parsedInt)
        {
            // permanent tooth numbering
            if (parsedInt >= 1 && parsedInt <= 32)
            {
                // Inverse of the permanent branch of GetUSToothNum: 1–32 are cast directly.
                return (ERallatoToothNumber)parsedInt;
            }
            // super numeraries
            else if (parsedInt >= 51 && parsedInt <= 82)
            {
                // Inverse of the +51 offset used when formatting: 55 gives SuperNumeraryPMQ1Pos1 +
                // 4.
                return (ERallatoToothNumber)((parsedInt - 51)
                    + ERallatoToothNumber.SuperNumeraryPMQ1Pos1);
            }

            return ERallatoToothNumber.Mouth;
        }

        /// <summary>
        /// Parses the international tooth number into an ERallatoToothNumber value
        /// </summary>
        /// <param name="parsedInt"></param>
        /// <returns></returns>
        private static ERallatoToothNumber ParseInternationalToothNumberString(int parsedInt)
        {
            bool isPrimary = false;
            ERallatoToothNumber eTooth = ERallatoToothNumber.Mouth;

            // primaries are offset by 40
            if (parsedInt >= 51 && parsedInt <= 88)
            {
                // For example, 55 becomes 15, is decoded like a permanent number and is converted
                // to primary at the end; 99 lies above 88 and is left as is.
                parsedInt -= 40;
                isPrimary = true;
            }

            // A units digit of 9 marks a supernumerary: 19, 29, 39 and 49 map to per-quadrant
            // values, and 99 maps to SuperNumeraryInternational.
            switch (parsedInt)
            {
                case 99:
                    {
                        eTooth = ERallatoToothNumber.SuperNumeraryInternational;
                        break;
                    }

                case 19:
                    {
                        eTooth = ERallatoToothNumber.SuperNumeraryInternationalQ1;
                        break;
                    }

                case 29:
                    {
                        eTooth = ERallatoToothNumber.SuperNumeraryInternationalQ2;
                        break;
                    }

                case 39:
                    {
                        eTooth = ERallatoToothNumber.SuperNumeraryInternationalQ3;
                        break;
                    }

                case 49:
                    {
                        eTooth = ERallatoToothNumber.SuperNumeraryInternationalQ4;
                        break;
                    }

                default:
                    {
                        // 11-18
                        if (parsedInt >= 11 && parsedInt <= 18)
                        {
                            // Reverses the upper right formula: 11 gives 8, and 18 gives 1.
                            eTooth = (ERallatoToothNumber)(19 - parsedInt);
                        }
                        else if (parsedInt >= 21 && parsedInt <= 28)
                        {
                            // 21 gives 9, and 28 gives 16.
                            eTooth = (ERallatoToothNumber)(9 + (parsedInt - 21));
                        }
                        else if (parsedInt >= 31 && parsedInt <= 38)
                        {
                            // 31 gives 24, and 38 gives 17.
                            eTooth = (ERallatoToothNumber)(55 - parsedInt);
                        }
                        else if (parsedInt >= 41 && parsedInt <= 48)
                        {
                            // 41 gives 25, and 48 gives 32; numbers matching no case, such as 10
                            // or 50, stay Mouth.
                            eTooth = (ERallatoToothNumber)(25 + (parsedInt - 41));
                        }

                        break;
                    }
            }

            if (isPrimary)
            {
                // Turns the permanent value back into the primary member at the same position. For
                // example, 55 becomes 15, then value 4, position 4 and finally PrimaryA. A
                // position with no primary tooth, such as 58 becoming 18 and position 1, ends as
                // Mouth.
                eTooth = eTooth.ToothPosition().RallatoToothNumber(EDentitionState.Primary);
            }

            return eTooth;
        }
    }
}
