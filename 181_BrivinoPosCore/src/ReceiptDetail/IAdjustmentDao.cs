/*
 * Declares storing one Adjustment and loading the list of available IAdjustmentType entries.
 */
using System.Collections.Generic;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.ReceiptDetail
{
   public interface IAdjustmentDao
   {
        void CreateAdjustment(Adjustment adjustment);
        List<IAdjustmentType> LoadAdjustmentTypes();
   }
}
