using System;
using System.Data.SqlClient;
using System.Linq;

namespace Automator.ImagingConnector.GalneZo
{
    /// <summary>
    /// Container for a row in the Patient table.
    /// </summary>
    public class Patient : TableRowBase
    {
        #region Properties

        /// <summary>
        /// Identifier of this row of data.
        /// </summary>
        public long PatientId => Id;

        /// <summary>
        /// The legal first name of the patient.
        /// </summary>
        public string FirstName => (string)DataRow["FirstName"];

        /// <summary>
        /// The legal middle name of the patient.
        /// </summary>
        public string MiddleName => GetColumnData("MiddleName", string.Empty);

        /// <summary>
        /// The legal last name of the patient.
        /// </summary>
        public string LastName => (string)DataRow["LastName"];

        /// <summary>
        /// Any preferred or common name of the patient.
        /// </summary>
        public string PreferredName => GetColumnData("PreferredName", string.Empty);
            
        /// <summary>
        /// The perceived or legal gender of the patient.
        /// </summary>
        public string Gender => GetColumnData("Gender", string.Empty);

        /// <summary>
        /// The birth-date of the patient.
        /// </summary>
        public DateTime? DateOfBirth
        {
            get
            {
                var birthday = GetColumnData<DateTime?>("DateOfBirth", null);
                return (birthday != null) ? DateTime.SpecifyKind(birthday.Value, DateTimeKind.Utc) : (DateTime?)null;
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Gets the name of the corresponding database table.
        /// </summary>
        protected override string TableName => "Patient";

        /// <summary>
        /// Gets the name of the corresponding primary key.
        /// </summary>
        protected override string PrimaryKeyName => "PatientID";

        #endregion

        #region Constructors

        /// <summary>
        /// Loads a row from the Patient table in the associated database.
        /// </summary>
        /// <param name="id">Key to retrieve row from db.</param>
        public Patient(long id) : base(id)
        {
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// Determines if an external id exists in the database.
        /// </summary>
        /// <param name="externalId">External ID to check for.</param>
        /// <param name="patientId">Patient that corresponds to the external ID if it exists.</param>
        public static bool DoesExternalPatientExist(string externalId, out long patientId)
        {
            using (var connection = GetConnection())
            using (var command = GetCommand("SELECT PatientID FROM ExternalPatient WHERE ExternalID = @ExternalId", connection))
            {
                command.Parameters.AddWithValue("@ExternalId", externalId);
                connection.Open();
                var obj = command.ExecuteScalar();
                connection.Close();

                // ExecuteScalar returns null when no row exists; -1 is the sentinel for not found.
                if (obj != null)
                {
                    patientId = Convert.ToInt64(obj);
                    return true;
                }

                patientId = -1;
                return false;
            }
        }

        /// <summary>
        /// Determines if a single matching patient exists in the Patient table based on first and last name that doesn't have an external match.
        /// </summary>
        /// <param name="firstName">First name to match.</param>
        /// <param name="lastName">Last name to match.</param>
        /// <param name="patientId">Patient that matches, if exactly one exists.</param>
        public static bool DoesInternalPatientExist(string firstName, string lastName, out long patientId)
        {
            using (var connection = GetConnection())
            using (var adapter = GetDataAdapter("SELECT PatientID FROM Patient WHERE FirstName = @FirstName AND LastName = @LastName", connection))
            {
                adapter.SelectCommand.Parameters.AddWithValue("@FirstName", firstName);
                adapter.SelectCommand.Parameters.AddWithValue("@LastName", lastName);
                using (var ds = new System.Data.DataSet())
                {
                    adapter.Fill(ds);

                    var patients = new long[ds.Tables[0].Rows.Count];
                    for (int i = 0; i < patients.Length; i++)
                    {
                        patients[i] = (long)ds.Tables[0].Rows[i]["PatientID"];
                    }

                    // A candidate counts only if it has no ExternalPatient row, so patients
                    // already linked to another external ID are never merged by name. This issues
                    // one query per candidate.
                    var matches = patients.Where(candidateId => GetExternalId(candidateId) == string.Empty).ToArray();
                    // Zero or several unlinked name matches both count as no match, which avoids
                    // attaching images to the wrong patient when names are ambiguous.
                    if (matches.Length == 1)
                    {
                        patientId = matches[0];
                        return true;
                    }
                }

                patientId = -1;
                return false;
            }
        }

        /// <summary>
        /// Adds a new External ID associated with a Patient.
        /// </summary>
        public static void AddExternalId(string externalId, long patientId)
        {
            using (var connection = GetConnection())
            using (var command = GetCommand("INSERT INTO ExternalPatient (ExternalID, PatientID) VALUES (@ExternalId, @PatientId)", connection))
            {
                command.Parameters.AddWithValue("@ExternalId", externalId);
                command.Parameters.AddWithValue("@PatientId", patientId);
                connection.Open();
                command.ExecuteNonQuery();
                connection.Close();
            }
        }

        /// <summary>
        /// Gets the external id from a patient.
        /// </summary>
        public static string GetExternalId(long patientId)
        {
            var id = string.Empty;

            using (var connection = GetConnection())
            using (var command = GetCommand("SELECT ExternalID FROM ExternalPatient WHERE PatientID = @PatientId", connection))
            {
                command.Parameters.AddWithValue("@PatientId", patientId);
                connection.Open();
                var obj = command.ExecuteScalar();
                connection.Close();

                if (obj != null)
                {
                    // Only the first row's ExternalID is returned if a patient has several; a
                    // patient with none yields an empty string, which DoesInternalPatientExist
                    // relies on.
                    id = Convert.ToString(obj);
                }
            }

            return id;
        }

        /// <summary>
        /// Adds a new patient to the table and stores the external Id.
        /// </summary>
        public static long AddPatient(string externalId, string firstName, string middleName, string lastName, string preferredName, string gender, DateTime? dateOfBirth)
        {
            using (var connection = GetConnection())
            {
                connection.Open();

                // This assumes a single Organization row; if there are several, ExecuteScalar
                // takes whichever comes first.
                var orgCommand = GetCommand("SELECT OrganizationID FROM Organization", connection);
                var organizationId = Convert.ToInt64(orgCommand.ExecuteScalar());
                orgCommand.Dispose();

                // The key comes from the seq_Patient sequence before the insert, so the same value
                // can be reused for the ExternalPatient row. SQL Server 2012 or later is needed
                // for sequences.
                var idCommand = GetCommand("SELECT NEXT VALUE FOR seq_Patient", connection);
                var patientId = Convert.ToInt64(idCommand.ExecuteScalar());
                idCommand.Dispose();

                // The two inserts share a connection but no transaction, so a failure on the
                // second leaves a patient row with no external ID.
                var command = GetCommand("INSERT INTO Patient (PatientID, OrganizationID, FirstName, MiddleName, LastName, PreferredName, Gender, DateOfBirth) VALUES (@PatientId, @OrganizationId, @FirstName, @MiddleName, @LastName, @PreferredName, @Gender, @DateOfBirth)", connection);
                command.Parameters.AddWithValue("@PatientId", patientId);
                command.Parameters.AddWithValue("@OrganizationId", organizationId);
                command.Parameters.AddWithValue("@FirstName", firstName);
                // Null optional fields are stored as database NULL, which the getters read back as
                // empty strings.
                command.Parameters.AddWithValue("@MiddleName", middleName ?? (object)DBNull.Value);
                command.Parameters.AddWithValue("@LastName", lastName);
                command.Parameters.AddWithValue("@PreferredName", preferredName ?? (object)DBNull.Value);
                command.Parameters.AddWithValue("@Gender", gender ?? (object)DBNull.Value);
                command.Parameters.AddWithValue("@DateOfBirth", dateOfBirth ?? (object)DBNull.Value);
                command.ExecuteNonQuery();
                command.Dispose();

                var command2 = GetCommand("INSERT INTO ExternalPatient (ExternalID, PatientID) VALUES (@ExternalId, @PatientId)", connection);
                command2.Parameters.AddWithValue("@ExternalId", externalId);
                command2.Parameters.AddWithValue("@PatientId", patientId);
                command2.ExecuteNonQuery();
                command2.Dispose();

                connection.Close();

                return patientId;
            }
        }

        /// <summary>
        /// Updates an existing patient on the table.
        /// </summary>
        public static void UpdatePatient(long patientId, string firstName, string middleName, string lastName, string preferredName, string gender, DateTime? dateOfBirth)
        {
            // Every field is overwritten, so passing null clears an existing middle name,
            // preferred name, gender or birth date.
            using (var connection = GetConnection())
            using (var command = GetCommand("UPDATE Patient SET FirstName = @FirstName, MiddleName = @MiddleName, LastName = @LastName, PreferredName = @PreferredName, Gender = @Gender, DateOfBirth = @DateOfBirth WHERE PatientID = @PatientId", connection))
            {
                command.Parameters.AddWithValue("@FirstName", firstName);
                command.Parameters.AddWithValue("@MiddleName", middleName ?? (object)DBNull.Value);
                command.Parameters.AddWithValue("@LastName", lastName);
                command.Parameters.AddWithValue("@PreferredName", preferredName ?? (object)DBNull.Value);
                command.Parameters.AddWithValue("@Gender", gender ?? (object)DBNull.Value);
                command.Parameters.AddWithValue("@DateOfBirth", dateOfBirth ?? (object)DBNull.Value);
                command.Parameters.AddWithValue("@PatientId", patientId);
                connection.Open();
                command.ExecuteNonQuery();
                connection.Close();
            }
        }
        #endregion
    }
}
