/*
 * Builds lists of adjustment-type ID and description pairs from all DefAdjustmentRecord
 * definitions, split by the sign that starts each description. Entries with '+' go to
 * LoadAllCredit and entries with '-' go to LoadAllDebit, and the sign is removed from the returned
 * text.
 */
using System;
using System.Collections.Generic;
using Rallato.PORep.Misc;

namespace Rallato.AccountAPI.eEobSettings.Dao
{
    public class AdjustmentTypeDto
    {
        public string Description { get; set; }

        public byte Id { get; set; }
    }

    public class AdjustmentTypesDao
    {
        public static List<AdjustmentTypeDto> LoadAllCredit()
        {
            List<AdjustmentTypeDto> rows = new List<AdjustmentTypeDto>();
            List<DefAdjustmentRecord> data = DefAdjustmentRecord.LoadAll();
            foreach (DefAdjustmentRecord def in data)
            {
                // Example: a description "+Courtesy" yields Description "Courtesy"; a description
                // starting with any other character appears in neither list.
                if (def.Description[0].Equals('+'))
                {
                    rows.Add(new AdjustmentTypeDto() { Id = def.DefId, Description = def.Description.Substring(1) });
                }
            }
            return rows;
        }

        public static List<AdjustmentTypeDto> LoadAllDebit()
        {
            List<AdjustmentTypeDto> rows = new List<AdjustmentTypeDto>();
            List<DefAdjustmentRecord> data = DefAdjustmentRecord.LoadAll();
            foreach (DefAdjustmentRecord def in data)
            {
                if (def.Description[0].Equals('-'))
                {
                    rows.Add(new AdjustmentTypeDto() { Id = def.DefId, Description = def.Description.Substring(1) });
                }
            }
            return rows;
        }
    }
}
