using System;
using Rallato.Common.Finance;

namespace Rallato.PORep.Misc
{
    /// <summary>
    /// Utility class for converting DefAdjustmentRecord to the PORep (or legacy) IAdjustmentType.
    /// </summary>
    public static class AdjustmentTypeConverter
    {
        /// <summary>
        /// Converts an existing DefAdjustmentRecord into an IAdjustmentType.
        /// </summary>
        /// <param name="adjustmentRecord">additional record to convert (generally produced via XSearch.Load)</param>
        /// <returns>converted IAdjustmentType</returns>
        public static IAdjustmentType Convert(DefAdjustmentRecord adjustmentRecord)
        {
            //  Guard against nulls

            AdjustmentType retval = new AdjustmentType();
            if (adjustmentRecord != null)
            {
                //  Convert to the new type of object (Adjustment)

                retval.Id = adjustmentRecord.DefId;

                if (!string.IsNullOrWhiteSpace(adjustmentRecord.Description))
                {
                    if (adjustmentRecord.Description[0] == '+')
                    {
                        retval.IsChargeType = true;
                    }

                    if (adjustmentRecord.Description.Length > 1)
                    {
                        retval.Description = adjustmentRecord.Description.Substring(1);
                    }
                }
            }
            return retval;
        }
    }
}
