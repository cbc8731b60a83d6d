/*
 * Converts between tooth numbers held in FDI form and universal positions 1-32, using two parallel
 * 32-entry arrays (permanent and primary). Positions with no primary tooth keep the permanent
 * number. UsaToothStrings maps each FDI number to its universal label, digits for permanent teeth
 * and letters for primary ones. Methods format lists for display, parse comma lists, and pair each
 * tooth with its counterpart at the same position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Automator.Utility
{
    public static class ToothUtility
    {
        /// <summary>
        /// Permanent teeth numbers by universal notation, 1-32.
        /// </summary>
        public static readonly int[] FdiPermanents = {
            18, 17, 16, 15, 14, 13, 12, 11,
            21, 22, 23, 24, 25, 26, 27, 28,
            38, 37, 36, 35, 34, 33, 32, 31,
            41, 42, 43, 44, 45, 46, 47, 48
        };

        /// <summary>
        ///  Primary teeth numbers by universal notation, 1-32. 
        /// </summary>
        public static readonly int[] FdiPrimaries = {
            18, 17, 16, 55, 54, 53, 52, 51, 
            61, 62, 63, 64, 65, 26, 27, 28,
            38, 37, 36, 75, 74, 73, 72, 71,  
            81, 82, 83, 84, 85,46, 47, 48
        };

        public static readonly Dictionary<int, string> UsaToothStrings = new Dictionary<int, string>
        {
            { 18, "1" }, { 17, "2" }, { 16, "3" }, { 15, "4" }, { 14, "5" },
            { 13, "6" }, { 12, "7" }, { 11, "8" }, { 21, "9" }, { 22, "10" },
            { 23, "11" }, { 24, "12" }, { 25, "13" }, { 26, "14" }, { 27, "15" },
            { 28, "16" }, { 38, "17" }, { 37, "18" }, { 36, "19" }, { 35, "20" },
            { 34, "21" }, { 33, "22" }, { 32, "23" }, { 31, "24" }, { 41, "25" },
            { 42, "26" }, { 43, "27" }, { 44, "28" }, { 45, "29" }, { 46, "30" },
            { 47, "31" }, { 48, "32" }, { 55, "A" }, { 54, "B" }, { 53, "C" },
            { 52, "D" }, { 51, "E" }, { 61, "F" }, { 62, "G" }, { 63, "H" },
            { 64, "I" }, { 65, "J" }, { 75, "K" }, { 74, "L" }, { 73, "M" },
            { 72, "N" }, { 71, "O" }, { 81, "P" }, { 82, "Q" }, { 83, "R" },
            { 84, "S" }, { 85, "T" }
        };

        /// <summary>
        /// Universal 1 gives 18. Universal 4 gives 15, or 55 for a primary tooth. Values outside
        /// 1-32 throw IndexOutOfRangeException.
        /// </summary>
        public static int UniversalToFdi(int universal, bool permanent) => 
            permanent ? FdiPermanents[universal - 1] : FdiPrimaries[universal - 1];

        /// <summary>
        /// The permanent array is searched first, so numbers present in both arrays (such as 16 at
        /// position 3) resolve there. Primary 55 returns 4, the same as permanent 15.
        /// </summary>
        public static int FdiToUniversal(int tooth)
        {
            var rank = Array.IndexOf(FdiPermanents, tooth);
            if (rank != -1) return rank + 1;
            rank = Array.IndexOf(FdiPrimaries, tooth);
            if (rank != -1) return rank + 1;
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// FDI output keeps the input order. Universal output sorts labels by position, so {21, 11}
        /// gives "8, 9" and {55, 18} gives "1, A". A number missing from the arrays throws.
        /// </summary>
        public static string GetStringForTeeth(int[] toothNumbers, bool useFdiNotation)
        {
            var strings = new string[toothNumbers.Length];
            if (useFdiNotation)
                for (var i = 0; i < toothNumbers.Length; i++)
                    strings[i] = toothNumbers[i].ToString(CultureInfo.InvariantCulture);
            else
            {
                var numbers = new int[toothNumbers.Length];
                for (var i = 0; i < toothNumbers.Length; i++)
                {
                    numbers[i] = FdiToUniversal(toothNumbers[i]);
                    strings[i] = UsaToothStrings[toothNumbers[i]];
                }
                Array.Sort(numbers, strings);
            }
            return string.Join(", ", strings);
        }

        /// <summary>
        /// Accepts only integer FDI numbers that are keys of UsaToothStrings. " 11, x, 99,21"
        /// yields {11, 21}. Letter labels are dropped, and duplicates are kept.
        /// </summary>
        public static int[] GetTeethFromString(string teethString)
        {
            var teeth = new List<int>();
            foreach (var token in teethString.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries))
                if (int.TryParse(token.Trim(), out var tooth) && UsaToothStrings.ContainsKey(tooth))
                    teeth.Add(tooth);
            return teeth.ToArray();
        }
        /// <summary>
        /// Each tooth is followed by its counterpart at the same position when that differs. 54
        /// yields 54, 14. 16 yields only 16, because both arrays hold it.
        /// </summary>
        public static int[] DuplicateFdiTeeth(int[] toothNumbers)
        {
            var results = new List<int>();
            foreach (var tooth in toothNumbers)
            {
                results.Add(tooth);
                var index = Array.IndexOf(FdiPermanents, tooth);
                if (index != -1 && FdiPrimaries[index] != tooth) results.Add(FdiPrimaries[index]);
                index = Array.IndexOf(FdiPrimaries, tooth);
                if (index != -1 && FdiPermanents[index] != tooth) results.Add(FdiPermanents[index]);
            }
            return results.ToArray();
        }

        public static int UsaToFdi(string toothString)
        {
            var entry = UsaToothStrings.FirstOrDefault(e => e.Value == toothString);
            // FirstOrDefault returns the default pair (0, null) when nothing matches, and that is
            // how a miss is detected. Matching is exact and case-sensitive, so "A" gives 55 but
            // "a" throws.
            if (entry.Equals(default(KeyValuePair<int, string>))) throw new ArgumentOutOfRangeException($"Invalid tooth string: {toothString}");
            return entry.Key;
        }
    }
}
