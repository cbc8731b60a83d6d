using System;
using System.Data;
using Rallato.Persist.Core;

namespace Rallato.POAssist
{
    /// <summary>
    /// Whether the patient a module shows still stands in the practice database (another workstation may
    /// have deleted the patient or the family since), and a fresh read of the patient's alert flag.
    /// </summary>
    public partial class Patient
    {
        public enum EPatientValidStatus
        {
            ValidPatient,
            NotValidPatient
        }

        /// <summary>Asks the database again whether the patient's row is there.</summary>
        public EPatientValidStatus IsStillValidPatient
        {
            get
            {
                if (PatientId == 0)
                    return EPatientValidStatus.NotValidPatient;
                using (Connection connection = Manager.GetNewConnection())
                {
                    connection.Open();
                    using (IDbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT COUNT(*) FROM admin.patient WHERE patid = ?";
                        IDbDataParameter id = command.CreateParameter();
                        id.ParameterName = "@patid";
                        id.Value = PatientId;
                        command.Parameters.Add(id);
                        return Convert.ToInt32(command.ExecuteScalar()) > 0 ? EPatientValidStatus.ValidPatient : EPatientValidStatus.NotValidPatient;
                    }
                }
            }
        }

        /// <summary>Drops the family record read before, so that PatientAlert is read again; notify tells the listeners.</summary>
        public void RefreshPatientAlertFlag(bool notify)
        {
            _familyRecord = null;
            if (notify)
                OnInfoChanged(EInfoChangedReason.profile);
        }
    }
}
