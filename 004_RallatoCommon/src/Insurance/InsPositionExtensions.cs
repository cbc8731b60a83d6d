/*
 * Formats insurance positions as text and lists the positions that count as valid.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Rallato.Common.Insurance
{
    public static class InsPositionExtensions
    {
        public static string CamelFmt(this EInsurancePosition pos)
        {
            return string.Format("{0}", pos);
        }

        public static string LowerFmt(this EInsurancePosition pos)
        {
            // Gives the enum name in lowercase, so Primary becomes "primary", while CamelFmt
            // returns the name unchanged.
            return string.Format("{0}", pos).ToLower();
        }

        public static string AbrvFmt(this EInsurancePosition pos)
        {
            switch (pos)
            {
                case EInsurancePosition.Primary:
                    return "Prim";
                case EInsurancePosition.Secondary:
                    return "Sec";
                case EInsurancePosition.None:
                // Any value other than Primary and Secondary, including None, is abbreviated to
                // "None".
                default:
                    return "None";
            }
        }

        public static List<EInsurancePosition> ValidInsPositions()
        {
            // Returns every declared value except None, in the order Enum.GetValues gives them,
            // which is by underlying value.
            return
                Enum.GetValues(typeof(EInsurancePosition))
                    .Cast<EInsurancePosition>()
                    .Where(pos => pos != EInsurancePosition.None)
                    .ToList();
        }
    }
}
