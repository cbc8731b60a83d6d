// Stand-in for VALDETIA.Common's practice database access: an open ODBC connection and the patient lookup.
using System;
using System.Data.Odbc;
using System.Threading;
using System.Threading.Tasks;

namespace VALDETIA.Common
{
    public enum PatientGender
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }

    public class Patient
    {
        public string PatientGuid { get; set; }
        public string ChartNum { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PriProviderId { get; set; }
        public string Email { get; set; }
        public string HomePhone { get; set; }
        public PatientGender Gender { get; set; }
        public DateTime? BirthDate { get; set; }
    }

    public sealed class Database : IDisposable
    {
        public OdbcConnection Connection { get; }

        private Database(OdbcConnection connection)
        {
            Connection = connection;
        }

        public static async Task<Database> Open(string connectionString, CancellationToken ct)
        {
            var connection = new OdbcConnection(connectionString);
            await connection.OpenAsync(ct);
            return new Database(connection);
        }

        /// <summary>
        /// Null for an unknown GUID.
        /// </summary>
        public async Task<Patient> PatientFromGuid(string patientGuid, CancellationToken ct)
        {
            const string sql = @"SELECT TRIM(v.patient_guid), TRIM(v.chart_num), TRIM(p.firstname), TRIM(p.lastname), TRIM(v.provider_id),
                    TRIM(v.email), TRIM(a.phone), p.gender, p.birthdate
                FROM admin.v_patient AS v
                LEFT JOIN admin.patient AS p ON p.patid = v.patient_id
                LEFT JOIN admin.address AS a ON a.addrid = p.addrid
                WHERE v.patient_guid = ?";
            using (var cmd = new OdbcCommand(sql, Connection))
            {
                cmd.Parameters.AddWithValue("@guid", patientGuid);
                using (var r = await cmd.ExecuteReaderAsync(ct))
                {
                    if (!await r.ReadAsync(ct))
                        return null;
                    string Text(int i) => r.IsDBNull(i) ? null : r.GetString(i);
                    return new Patient
                    {
                        PatientGuid = Text(0), ChartNum = Text(1), FirstName = Text(2), LastName = Text(3), PriProviderId = Text(4),
                        Email = Text(5), HomePhone = Text(6),
                        Gender = r.IsDBNull(7) ? PatientGender.Unknown : (PatientGender)Convert.ToInt32(r.GetValue(7)),
                        BirthDate = r.IsDBNull(8) ? (DateTime?)null : r.GetDateTime(8)
                    };
                }
            }
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}
