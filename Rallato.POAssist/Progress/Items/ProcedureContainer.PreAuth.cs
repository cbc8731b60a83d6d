using System;
using System.Data;
using Rallato.Common.Progress;
using Rallato.Common.Referral;
using Rallato.Persist.Core;

namespace Rallato.POAssist.Progress.Items
{
    /// <summary>
    /// The procedure's pre-treatment estimate status of each insurance (admin.fullproclog
    /// authstatus, authstatus2), its entry date, its code's description, and the writing of the
    /// statuses and of its referral.
    /// </summary>
    public partial class ProcedureContainer
    {
        private bool _rowRead;
        private EPreAuthStatus _preAuthStatus;
        private EPreAuthStatus _secPreAuthStatus;
        private DateTime _createDate;

        public EPreAuthStatus PreAuthStatus
        {
            get { ReadRow(); return _preAuthStatus; }
            set { ReadRow(); _preAuthStatus = value; }
        }

        public EPreAuthStatus SecPreAuthStatus
        {
            get { ReadRow(); return _secPreAuthStatus; }
            set { ReadRow(); _secPreAuthStatus = value; }
        }

        /// <summary>The day the procedure was entered.</summary>
        public DateTime CreateDate
        {
            get { ReadRow(); return _createDate; }
        }

        /// <summary>The description of the procedure's code.</summary>
        public string Description
        {
            get { return GetProcedureCode().Description ?? string.Empty; }
        }

        /// <summary>Writes both pre-treatment estimate statuses of the patient's procedure.</summary>
        public DBOpResult DbUpdate(Patient patient)
        {
            int rows = Execute("UPDATE admin.fullproclog SET authstatus = ?, authstatus2 = ? WHERE procid = ? AND patid = ?",
                (short)PreAuthStatus, (short)SecPreAuthStatus, ProcedureId, patient.PatientId);
            return new DBOpResult(rows > 0 ? EDBResult.Success : EDBResult.Failed);
        }

        /// <summary>Refers the procedure (admin.fullproclog reftype, refid).</summary>
        public bool Refer(EProviderReferralType referralType, int referralId)
        {
            if (Execute("UPDATE admin.fullproclog SET reftype = ?, refid = ? WHERE procid = ?", (short)referralType, referralId, ProcedureId) == 0)
                return false;
            ReferralType = (short)referralType;
            ReferralId = referralId;
            return true;
        }

        private void ReadRow()
        {
            if (_rowRead || ProcedureId == 0)
                return;
            _rowRead = true;
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = Command(connection, "SELECT authstatus, authstatus2, createdate FROM admin.fullproclog WHERE procid = ?", ProcedureId))
                using (IDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                        return;
                    _preAuthStatus = reader.IsDBNull(0) ? EPreAuthStatus.Unset : (EPreAuthStatus)Convert.ToByte(reader.GetValue(0));
                    _secPreAuthStatus = reader.IsDBNull(1) ? EPreAuthStatus.Unset : (EPreAuthStatus)Convert.ToByte(reader.GetValue(1));
                    _createDate = reader.IsDBNull(2) ? DateTime.MinValue : Convert.ToDateTime(reader.GetValue(2));
                }
            }
        }

        private static int Execute(string sql, params object[] values)
        {
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = Command(connection, sql, values))
                    return command.ExecuteNonQuery();
            }
        }

        private static IDbCommand Command(Connection connection, string sql, params object[] values)
        {
            IDbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                IDbDataParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = values[i];
                command.Parameters.Add(parameter);
            }
            return command;
        }
    }
}
