using System;
using System.Data;
using Rallato.Persist.Core;

namespace Rallato.POAssist
{
    /// <summary>The patient's family id (admin.patient famid), as WebSync's questionnaire upload (224) sends it.</summary>
    public partial class Patient
    {
        private int? _familyId;

        public int FamilyId
        {
            get
            {
                if (_familyId == null || PatientId == 0)
                    _familyId = PatientId == 0 ? 0 : LoadFamilyId();
                return _familyId.Value;
            }
        }

        private int LoadFamilyId()
        {
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT famid FROM admin.patient WHERE patid = ?";
                    IDbDataParameter id = command.CreateParameter();
                    id.ParameterName = "@patid";
                    id.Value = PatientId;
                    command.Parameters.Add(id);
                    object value = command.ExecuteScalar();
                    return value == null || value is DBNull ? 0 : Convert.ToInt32(value);
                }
            }
        }
    }
}
