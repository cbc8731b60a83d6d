using System;
using System.Collections.Generic;
using System.Data;
using Rallato.Persist.Core;
using Rallato.POAssist.Account;
using Rallato.PORep;
using Rallato.PORep.Misc;

namespace Rallato.POAssist.TaxDiscount
{
    /// <summary>
    /// A tax discount the practice defines (admin.taxdiscountdefinition): its name and the adjustment
    /// procedure code that carries it on a ledger and on a claim (for the adjustment type, the adjustment type's
    /// definition id), its type, percentage, rounding and the fee schedule whose fees it is worked out on.
    /// </summary>
    public class TaxDiscountDefinition : ITaxDiscountDefinition
    {
        public int DefinitionId { get; set; }

        public string Description { get; set; } = string.Empty;

        public int ProcedureAdjustmentId { get; set; }

        public TaxDiscountType Type { get; set; }

        public decimal Percent { get; set; }

        public bool IsRounded { get; set; }

        public bool UseFeeSchedule { get; set; }

        public int FeeScheduleType { get; set; }

        public bool IsChargeType => Type != TaxDiscountType.Adjustment
            || AdjustmentTypeConverter.Convert(GetAdjustmentDefinitionObject()).IsChargeType;

        public ProcedureCodeRecord GetProcedureCodeObject() => new ProcedureCodeRecord(ProcedureAdjustmentId);

        public DefAdjustmentRecord GetAdjustmentDefinitionObject() => new DefAdjustmentRecord(ProcedureAdjustmentId, null);

        public static List<TaxDiscountDefinition> LoadAll()
        {
            var all = new List<TaxDiscountDefinition>();
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT defid, description, procadjid, type, percent, rounded, usefeeschedule, feeschedtype FROM admin.taxdiscountdefinition ORDER BY defid";
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            all.Add(new TaxDiscountDefinition
                            {
                                DefinitionId = Convert.ToInt32(reader.GetValue(0)),
                                Description = reader.IsDBNull(1) ? string.Empty : Convert.ToString(reader.GetValue(1)).Trim(),
                                ProcedureAdjustmentId = reader.IsDBNull(2) ? 0 : Convert.ToInt32(reader.GetValue(2)),
                                Type = reader.IsDBNull(3) ? TaxDiscountType.Adjustment : (TaxDiscountType)Convert.ToInt16(reader.GetValue(3)),
                                Percent = reader.IsDBNull(4) ? 0m : Convert.ToDecimal(reader.GetValue(4)),
                                IsRounded = !reader.IsDBNull(5) && Convert.ToInt32(reader.GetValue(5)) != 0,
                                UseFeeSchedule = !reader.IsDBNull(6) && Convert.ToInt32(reader.GetValue(6)) != 0,
                                FeeScheduleType = reader.IsDBNull(7) ? 0 : Convert.ToInt32(reader.GetValue(7))
                            });
                        }
                    }
                }
            }
            return all;
        }
    }
}
