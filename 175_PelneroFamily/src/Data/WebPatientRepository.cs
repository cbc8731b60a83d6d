using System;
using Rallato.Persist.Common;
using Rallato.POAssist.Repository;

namespace Pelnero.Family.Data
{
    /// <summary>
    /// This repository only runs updates through the stored SQL resources, and it does not load
    /// patients.
    /// </summary>
    public class WebPatientRepository : RepositoryBase<Models.Patient>
    {
        private readonly IConnection _connection;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">The connection to update web patients with</param>
        public WebPatientRepository(IConnection connection)
        {
            _connection = connection;
        }

        /// <summary>
        /// method to populate the individual ember_data.WebPatient_XXX tables for each patient
        /// </summary>
        public void UpdateWebPatients(Models.Patient patient)
        {
            //patient is guarantor
            if(patient.IsGuarantor)
                _connection.ExecuteSQLNonQuery(String.Format(Properties.Resources.SqlUpdateWebPatient, patient.Id));
            else
            {
                // For a non-guarantor, the guarantor update runs first and then the patient's own
                // update.
                _connection.ExecuteSQLNonQuery(String.Format(Properties.Resources.SqlUpdateWebPatientGuarantor, patient.Id));
                _connection.ExecuteSQLNonQuery(String.Format(Properties.Resources.SqlUpdateWebPatient, patient.Id));
            }
        }
    }
}
