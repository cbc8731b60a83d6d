using System;
using System.Collections.Generic;
using System.Data;
using Rallato.Persist.Core;

namespace Rallato.POAssist.TaxDiscount
{
    /// <summary>
    /// A tax discount the practice defines (admin.taxdiscountdefinition): its name and the adjustment
    /// procedure code that carries it on a ledger and on a claim.
    /// </summary>
    public class TaxDiscountDefinition
    {
        public int DefinitionId { get; set; }

        public string Description { get; set; } = string.Empty;

        public int ProcedureAdjustmentId { get; set; }

        public static List<TaxDiscountDefinition> LoadAll()
        {
            var all = new List<TaxDiscountDefinition>();
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT defid, description, procadjid FROM admin.taxdiscountdefinition ORDER BY defid";
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            all.Add(new TaxDiscountDefinition
                            {
                                DefinitionId = Convert.ToInt32(reader.GetValue(0)),
                                Description = reader.IsDBNull(1) ? string.Empty : Convert.ToString(reader.GetValue(1)).Trim(),
                                ProcedureAdjustmentId = reader.IsDBNull(2) ? 0 : Convert.ToInt32(reader.GetValue(2))
                            });
                        }
                    }
                }
            }
            return all;
        }
    }
}
