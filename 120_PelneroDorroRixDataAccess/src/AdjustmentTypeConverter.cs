/*
 * Turns an adjustment definition record into an AdjustmentType, reading a leading '+' in the
 * description as a charge-type flag.
 */
using Rallato.PORep.Misc;
using Brivino.Pos.Entities;

namespace Pelnero.DorroRix.DataAccess
{
    public static class AdjustmentTypeConverter
    {
        public static IAdjustmentType Convert(DefAdjustmentRecord adjustmentRecord)
        {
            AdjustmentType retv = new AdjustmentType();
            // A null record gives an empty AdjustmentType, not null.
            if (adjustmentRecord != null)
            {
                retv.Id = adjustmentRecord.DefId;
                if (!string.IsNullOrWhiteSpace(adjustmentRecord.Description))
                {
                    if (adjustmentRecord.Description[0] == '+')
                    {
                        retv.IsChargeType = true;
                    }
                    // The first character is always cut off, '+' or not: "+Refund" gives "Refund"
                    // as a charge type, and "-Credit" gives "Credit". A description of one
                    // character leaves Description unset.
                    if (adjustmentRecord.Description.Length > 1)
                    {
                        retv.Description = adjustmentRecord.Description.Substring(1);
                    }
                }
            }
            return retv;
        }
    }
}
