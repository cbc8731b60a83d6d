using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Rallato.Common;
using Rallato.Common.Mouth;
using Rallato.Common.Progress;
using Rallato.Persist.Core;
using Rallato.POAssist.Progress.Mouth;
using Rallato.PORep;

namespace Rallato.POAssist.Progress.Items
{
    /// <summary>An item of a patient's chart progress (a procedure, a note, an exam).</summary>
    public interface IProgressItemContainer
    {
        DateTime Date { get; }

        /// <summary>The item's id among the patient's progress items.</summary>
        long UniqueIdentifier { get; }
    }

    /// <summary>
    /// How a procedure stands in the chart; the values are the chart status codes
    /// (<see cref="EChartStatus"/>) so that a chart status casts to it. Viewing has no chart status
    /// of its own: no stored procedure reads as it.
    /// </summary>
    public enum ProcedureStatus : byte
    {
        Undefined = 0,
        ExTreatmentComplete = (byte)'d',
        Existing = (byte)'e',
        Complete = (byte)'f',
        Viewing = (byte)'v',
    }

    /// <summary>The procedures of a patient's chart progress, in date order.</summary>
    public partial class ProgressItems : List<ProcedureContainer>
    {
        /// <summary>
        /// Reads the patient's procedures (admin.fullproclog, with their codes from admin.proccode),
        /// oldest first.
        /// </summary>
        public static ProgressItems LoadByPatientId(int patientId)
        {
            ProgressItems items = new ProgressItems();
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT procid, proccodeid, procdate, txcaseid, txcaseindex, chartstatus, amt, provid, "
                        + "toothrangestart, surfacestring, reftype, refid, invalidasofflagstpdate "
                        + "FROM admin.fullproclog WHERE patid = ? ORDER BY procdate, procid";
                    IDbDataParameter id = command.CreateParameter();
                    id.ParameterName = "@patid";
                    id.Value = patientId;
                    command.Parameters.Add(id);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ProcedureContainer item = new ProcedureContainer();
                            item.ProcedureId = Int(reader, 0);
                            item.ProcedureCodeId = Int(reader, 1);
                            item.Date = reader.IsDBNull(2) ? DateTime.MinValue : Convert.ToDateTime(reader.GetValue(2));
                            item.TxCaseId = Int(reader, 3);
                            item.TxCaseVistNumber = (short)Int(reader, 4);
                            item.ChartStatus = (EChartStatus)Int(reader, 5);
                            item.Amount = reader.IsDBNull(6) ? 0m : Convert.ToDecimal(reader.GetValue(6));
                            item.ProviderId = reader.IsDBNull(7) ? string.Empty : Convert.ToString(reader.GetValue(7)).Trim();
                            item.ToothNumber = Int(reader, 8);
                            item.Surface = reader.IsDBNull(9) ? string.Empty : Encoding.ASCII.GetString((byte[])reader.GetValue(9)).TrimEnd('\0', ' ');
                            item.ReferralType = (short)Int(reader, 10);
                            item.ReferralId = Int(reader, 11);
                            item.IsInvalidated = !reader.IsDBNull(12);
                            ProcedureCodeRecord code = item.GetProcedureCode();
                            item.AdaCode = code.ADACode;
                            item.Code = code.ADACode;
                            items.Add(item);
                        }
                    }
                }
            }
            return items;
        }

        private static int Int(IDataReader reader, int column)
        {
            return reader.IsDBNull(column) ? 0 : Convert.ToInt32(reader.GetValue(column));
        }
    }

    /// <summary>The procedure's chart data: its case, visit, status, fee, tooth and surfaces.</summary>
    public partial class ProcedureContainer : IProgressItemContainer
    {
        public int ProcedureCodeId { get; set; }
        public DateTime Date { get; set; }
        public int TxCaseId { get; set; }
        /// <summary>The visit of the treatment case that the procedure is planned for.</summary>
        public short TxCaseVistNumber { get; set; }
        public EChartStatus ChartStatus { get; set; }
        public decimal Amount { get; set; }
        public string ProviderId { get; set; } = string.Empty;
        /// <summary>The tooth (1..32 permanent positions; 0 for none).</summary>
        public int ToothNumber { get; set; }
        /// <summary>The surfaces as charted ("M,O,D").</summary>
        public string Surface { get; set; } = string.Empty;
        public short ReferralType { get; set; }
        public int ReferralId { get; set; }
        public bool IsInvalidated { get; set; }
        public string Note { get; set; }

        /// <summary>The procedure itself (its chart status) as the filters read it.</summary>
        public ProcedureContainer Procedure
        {
            get { return this; }
        }

        public string ToothString
        {
            get { return ToothNumber > 0 ? MouthFilter.GetToothString((ERallatoToothNumber)ToothNumber) : string.Empty; }
        }

        /// <summary>The procedure's code (admin.proccode); an empty record where the code is not there.</summary>
        public ProcedureCodeRecord GetProcedureCode()
        {
            foreach (ProcedureCodeRecord code in RallatoSysCache.ProcedureCodes.All)
            {
                if (code.CodeId == ProcedureCodeId)
                    return code;
            }
            return new ProcedureCodeRecord();
        }
    }
}
