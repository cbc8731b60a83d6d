/*
 * Maps rows of Adjustment_View onto SpecialAdjRecord objects through the persistence attributes,
 * so each property reads or writes the column named in its mapping. Two named filters select rows
 * by PatId or GuarId, and the static loaders pass a filter name plus one id to
 * EntityCollection.LoadByFilter, which binds it to the filter's single placeholder.
 * AdjustmentClass is also given as a constant column parameter with byte value 7.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using CM = Rallato.Persist.ColumnMappingAttribute;
using AN = Rallato.Persist.AutoNumberAttribute;
using Comp = Rallato.Common.Finance;


namespace Rallato.PORep.Finance
{
    [TableMapping("Adjustment_View")]
    [DefineFilter("SelectByPatId", "PatId = ?", "@PatId")]
    [DefineFilter("SelectByGuarId", "GuarId = ?", "@GuarId")]
    [IgnoreAutoTimestamp]
    [ConstantColumnParameter("AdjustmentClass", (byte)7)]
    public class SpecialAdjRecord : Persistent
    {
        #region constructor
        public SpecialAdjRecord()
        {
        }

        public SpecialAdjRecord(int adjustmentId)
        {
            // Fills this instance through the base Load using adjustmentId.
            this.Load<SpecialAdjRecord>(adjustmentId);
        }
        #endregion

        #region fields

        /// <summary>
        /// These strings must match the DefineFilter names above exactly, since LoadByFilter looks
        /// filters up by name.
        /// </summary>
        private const string SELECT_BYPATID = "SelectByPatId";
        private const string SELECT_BYGUARID = "SelectByGuarId";
        #endregion

        #region Table fields
        [CM("PatId")]
        public int PatId { get; set; }
        [CM("AdjustmentId")]
        [AN()]
        public int AdjustmentId { get; set; }
        [CM("GuarId")]
        public int GuarId { get; set; }
        [CM("AdjustmentDate")]
        public DateTime Date { get; set; }

        [CM("AdjustmentClass")]
        public Comp.EAdjustmentClass AdjustmentClass { get; set; }

        [CM("PayAdjustPatId")]
        public int PayAdjustPatId { get; set; }
        [CM("AdjustmentOrder")]
        public short OrderX { get; set; }
        [CM("ProvId")]
        public string ProviderId { get; set; }
        [CM("History")]
        public bool History { get; set; }
        [CM("Amt")]
        public decimal Amount { get; set; }
        [CM("CreateDate")]
        public DateTime CreateDate { get; set; }

        #endregion

        #region filters

        public static EntityCollection<SpecialAdjRecord> LoadByPatId(int patId)
        {
            // Delegates with a null connection, leaving how that is handled to LoadByFilter.
            return LoadByPatId(null, patId);
        }
        public static EntityCollection<SpecialAdjRecord> LoadByPatId(Connection con, int patId)
        {
            return EntityCollection<SpecialAdjRecord>.LoadByFilter(con, SELECT_BYPATID, patId);
        }

        /// <summary>
        /// Unlike LoadByPatId, guarantor loading has no overload without a connection argument.
        /// </summary>
        public static EntityCollection<SpecialAdjRecord> LoadByGuarId(Connection con, int guarId)
        {
            return EntityCollection<SpecialAdjRecord>.LoadByFilter(con, SELECT_BYGUARID, guarId);
        }

        #endregion
    }
}
