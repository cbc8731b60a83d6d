using System;
using System.Data;
using System.Linq;
using Rallato.Common.Patient;
using Rallato.Persist.Core;
using Rallato.PORep.HealthHistory;

namespace Rallato.POAssist
{
    /// <summary>
    /// What the prescriptions (172) read of a patient: the status, the health history items
    /// (admin.hhlinkpat_item) and the identification that Canadian prescriptions carry
    /// (admin.patient canadarxid, canadarxidtype), which DbUpdate writes back.
    /// </summary>
    public partial class Patient
    {
        private bool _rxIdLoaded;
        private string _canadaRxId = string.Empty;
        private EPrescriptionType _canadaRxIdType;

        public EPatientStatus Status => Details.Status;

        /// <summary>True when the patient has an active health history item, or a legacy medical alert (MedicalAlertIDList) not yet converted.</summary>
        public bool HasHealthHistoryItems => PatientId != 0 && (MedicalAlertIDList.Any() || HealthHistLinkRecord.LoadByPat(PatientId).Any(l => l.Status));

        /// <summary>True when one of the patient's active health history items is critical.</summary>
        public bool HasCriticalHealthHistoryItems => PatientId != 0 && HealthHistLinkRecord.LoadByPat(PatientId).Any(l => l.Status && l.Critical);

        public string CanadaRxId
        {
            get { LoadRxId(); return _canadaRxId; }
            set { LoadRxId(); _canadaRxId = value ?? string.Empty; }
        }

        public EPrescriptionType CanadaRxIdType
        {
            get { LoadRxId(); return _canadaRxIdType; }
            set { LoadRxId(); _canadaRxIdType = value; }
        }

        /// <summary>Writes the Family File facts (DbUpdatePatientFile), then the prescription identification back to the patient's row.</summary>
        public DBOpResult DbUpdate()
        {
            DBOpResult saved = DbUpdatePatientFile();
            if (saved.Result != EDBResult.Success)
                return saved;
            try
            {
                using (Connection connection = Manager.GetNewConnection())
                {
                    connection.Open();
                    using (IDbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "UPDATE admin.patient SET canadarxid = ?, canadarxidtype = ? WHERE patid = ?";
                        AddParameter(command, "@canadarxid", CanadaRxId);
                        AddParameter(command, "@canadarxidtype", (short)CanadaRxIdType);
                        AddParameter(command, "@patid", PatientId);
                        return new DBOpResult(command.ExecuteNonQuery() == 1 ? EDBResult.Success : EDBResult.Failed);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Could not update patient " + PatientId + ": " + ex.Message);
                return new DBOpResult(EDBResult.Failed);
            }
        }

        private void LoadRxId()
        {
            if (_rxIdLoaded || PatientId == 0)
                return;
            _rxIdLoaded = true;
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT canadarxid, canadarxidtype FROM admin.patient WHERE patid = ?";
                    AddParameter(command, "@patid", PatientId);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            _canadaRxId = reader.IsDBNull(0) ? string.Empty : Convert.ToString(reader.GetValue(0)).Trim();
                            _canadaRxIdType = reader.IsDBNull(1) ? EPrescriptionType.DriversLicense : (EPrescriptionType)Convert.ToInt16(reader.GetValue(1));
                        }
                    }
                }
            }
        }

        private static void AddParameter(IDbCommand command, string name, object value)
        {
            IDbDataParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
    }
}
