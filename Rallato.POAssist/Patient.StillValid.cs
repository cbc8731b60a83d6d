using System;
using System.Data;
using Rallato.Persist.Core;

namespace Rallato.POAssist
{
    /// <summary>
    /// Whether the patient a module shows still stands in the practice database (another workstation may
    /// have deleted the patient or the family since, or moved the patient to another family), and a fresh read of the patient's alert flag.
    /// </summary>
    public partial class Patient
    {
        public enum EPatientValidStatus
        {
            ValidPatient,
            NotValidPatient,
            // The patient is there, but the patient's head of house is not the one read before (a family edit).
            HeadOfHouseValidNo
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
                        command.CommandText = "SELECT guarid FROM admin.patient WHERE patid = ?";
                        IDbDataParameter id = command.CreateParameter();
                        id.ParameterName = "@patid";
                        id.Value = PatientId;
                        command.Parameters.Add(id);
                        object guarantor = command.ExecuteScalar();
                        if (guarantor == null)
                            return EPatientValidStatus.NotValidPatient;
                        if (_familyLoaded && (guarantor is DBNull ? 0 : Convert.ToInt32(guarantor)) != _guarantorId)
                            return EPatientValidStatus.HeadOfHouseValidNo;
                        return EPatientValidStatus.ValidPatient;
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
