using System;
using System.Data;
using Rallato.Persist.Core;

namespace Rallato.POAssist.DTOObjects
{
    public partial class ProcedureContainerDTO
    {
        public ProcedureContainerDTO()
        {
        }

        /// <summary>The procedure row (admin.fullproclog) with its code (admin.proccode); an id that no row holds leaves only the id.</summary>
        public ProcedureContainerDTO(Connection connection, int procedureId)
        {
            ProcedureId = procedureId;
            connection.Open();
            record = new Rallato.PORep.Progress.ProcedureRecord(connection, procedureId);
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT c.adacode, f.provid, f.amt, f.toothrangestart, f.toothrangeend FROM admin.fullproclog f "
                    + "LEFT JOIN admin.proccode c ON c.proccodeid = f.proccodeid WHERE f.procid = ?";
                IDbDataParameter id = command.CreateParameter();
                id.ParameterName = "@procid";
                id.Value = procedureId;
                command.Parameters.Add(id);
                using (IDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        ADACode = reader.IsDBNull(0) ? string.Empty : Convert.ToString(reader.GetValue(0)).Trim();
                        ProvId = reader.IsDBNull(1) ? string.Empty : Convert.ToString(reader.GetValue(1)).Trim();
                        Amount = reader.IsDBNull(2) ? 0m : Convert.ToDecimal(reader.GetValue(2));
                        Tooth = reader.IsDBNull(3) ? 0 : Convert.ToInt32(reader.GetValue(3));
                        ToothRange = reader.IsDBNull(4) ? 0 : Convert.ToInt32(reader.GetValue(4));
                    }
                }
            }
        }

        private Rallato.PORep.Progress.ProcedureRecord record;

        public int ProcedureId { get; set; }

        public string ADACode { get; set; }

        public string ProvId { get; set; }

        public decimal Amount { get; set; }

        public int Tooth { get; set; }

        public int ToothRange { get; set; }
    }
}
