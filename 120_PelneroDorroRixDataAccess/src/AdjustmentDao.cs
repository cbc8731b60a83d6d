/*
 * Saves an Adjustment as an AdjustmentRecord and writes the new database id back onto it, and
 * loads every adjustment-type definition as an IAdjustmentType. Inserts go through either a
 * connection the caller supplies or one opened from a new Manager. Type definitions are turned
 * into entities by AdjustmentTypeConverter.
 */
using Rallato.Common.Data;
using Rallato.Common.Finance;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Finance;
using Rallato.PORep.Misc;
using Brivino.Pos.Core.ReceiptDetail;
using Brivino.Pos.Entities;

using System.Collections.Generic;
using IAdjustmentType = Brivino.Pos.Entities.IAdjustmentType;

namespace Pelnero.DorroRix.DataAccess
{
    public class AdjustmentDao : IAdjustmentDao
    {
        public virtual void CreateAdjustment(IConnection connection, Adjustment adjustment)
        {
            // Both PatId and GuarId take the guarantor id, and the patient id goes only into
            // PayAdjustPatId. The type id is narrowed to sbyte, so it must lie in -128..127. A
            // Date of DateTime.MinValue counts as unset and is replaced by the current time.
            AdjustmentRecord record = new AdjustmentRecord()
            {
                PatId = adjustment.GuarantorId,
                GuarId = adjustment.GuarantorId,
                PayAdjustPatId = adjustment.PatientId,
                DefinitionId = (sbyte)adjustment.AdjustmentTypeId,
                Amount = adjustment.Amount,
                ProviderId = adjustment.ProviderId,
                IsDorroRix = adjustment.IsDorroRix,
                Date = adjustment.Date == System.DateTime.MinValue ? System.DateTime.Now : adjustment.Date,
                AdjustmentClass = EAdjustmentClass.StandardAdj,
                NoteText = adjustment.NoteText,
            };
            // A failed insert throws before the id is copied, so adjustment.Id keeps its old
            // value.
            if (!record.Insert(connection))
            {
                throw new DatabaseException("Unable to save adjustment");
            }

            adjustment.Id = record.AdjustmentId;
        }

        /// <summary>
        /// Builds its own connection from a new Manager and hands it to the virtual overload.
        /// </summary>
        public void CreateAdjustment(Adjustment adjustment)
        {
            Manager manager = new Manager();
            Connection connection = manager.CreateConnection();
            CreateAdjustment(connection, adjustment);
        }

        /// <summary>
        /// Returns the types in the order LoadAll yields them, one entry per definition record.
        /// </summary>
        public List<IAdjustmentType> LoadAdjustmentTypes()
        {
            List<IAdjustmentType> retv = new List<IAdjustmentType>();
            List<DefAdjustmentRecord> records = EntityCollection<DefAdjustmentRecord>.LoadAll();
            records.ForEach(a => retv.Add(AdjustmentTypeConverter.Convert(a)));
            return retv;
        }
    }
}
