namespace Rallato.Office.API.InactivateProvider.Data
{
    using System.Collections.Generic;

    using Rallato.Office.API.InactivateProvider.Models;
    using Rallato.POAssist.Repository;
    using Rallato.PORep.FamilyFile;
    using Rallato.Persist;
    using Rallato.Persist.Common;

    /// <summary>
    /// Repository for interacting with <see cref="Patient"/>.
    /// </summary>
    public class PatientRepository : PersistentBaseRepository<Patient, PatientRecord>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PatientRepository" /> class.
        /// </summary>
        /// <param name="connection">The connection the repository should use.</param>
        public PatientRepository(IConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Loads all patients with the input provider ID in the ProvId1 or ProvId2 fields in the Patient table.
        /// </summary>
        /// <param name="providerId">The provider ID.</param>
        /// <returns>An <see cref="IEnumerable{T}" /> of Patients.</returns>
        public virtual IEnumerable<Patient> LoadAllByProviderId(string providerId)
        {
            var sql = "SELECT * FROM admin.Patient WHERE ProvId1 = ? OR ProvId2 = ?";

            var patients =
                EntityCollection<PatientRecord>.LoadBySqlStatement(this.Connection, sql, new object[] { providerId, providerId });
            // A null result from the load is treated as an empty result, so the caller always gets
            // a sequence.
            foreach (var patient in patients ?? System.Linq.Enumerable.Empty<PatientRecord>())
            {
                yield return this.Convert(patient);
            }
        }

        /// <inheritdoc cref="RepositoryBase{IEntity}.Convert(object)" />
        protected override Patient Convert(PatientRecord persistentObject)
        {
            return new Patient(persistentObject);
        }
    }
}
