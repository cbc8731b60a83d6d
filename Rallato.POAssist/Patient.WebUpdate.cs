using System.Data;
using Rallato.Persist.Core;

namespace Rallato.POAssist
{
    public partial class Patient
    {
        /// <summary>
        /// Writes the patient as DbUpdate does, then the title, preferred name, fax and work extension
        /// (admin.v_patient) on the caller's connection (224's review of downloaded patient information).
        /// </summary>
        public DBOpResult DbUpdate(Connection connection)
        {
            string title = Title, preferred = PreferredName, fax = Fax, workExt = WorkExt;
            DBOpResult result = DbUpdate();
            if (result.Result != EDBResult.Success)
                return result;
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = "UPDATE admin.v_patient SET title = ?, preferred_name = ?, fax = ?, work_ext = ? WHERE patient_id = ?";
                AddParameter(command, "@title", title);
                AddParameter(command, "@preferred_name", preferred);
                AddParameter(command, "@fax", fax);
                AddParameter(command, "@work_ext", workExt);
                AddParameter(command, "@patient_id", PatientId);
                command.ExecuteNonQuery();
            }
            _details = null;
            return result;
        }
    }
}
