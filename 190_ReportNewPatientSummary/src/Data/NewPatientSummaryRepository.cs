using System.Collections.Generic;
using System.Linq;
using Rallato.Persist.Common;
using Rallato.POAssist.Repository;
using Newtonsoft.Json;
using Report.Common.Data;
using Report.Common.Models;
using Report.NewPatientSummary.Data;
using Report.NewPatientSummary.Models;
using Patient = Report.NewPatientSummary.Models.Patient;
using Referral = Report.NewPatientSummary.Models.Referral;

namespace Report.NewPatientSummary.Data
{
    /// <summary>
    /// Repository working with new patient summary report
    /// </summary>
    public class NewPatientSummaryRepository : ReadonlyAdhocRepository<Patient, NewPatientSummaryPersistent>
    {
        /// <summary>
        /// Initializes a new instance of <see cref="NewPatientSummaryRepository"/> class using a provided connection
        /// </summary>
        /// <param name="connection"></param>
        public NewPatientSummaryRepository(IConnection connection) : base(connection)
        {
        }

        #region Repository Overrides

        /// <summary>
        /// Load all is not supported, use ads hoc loading
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<Patient> LoadAll()
        {
            // load all is not supported. You must use AdHoc filter builder
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Loads patients for specific query
        /// </summary>
        /// <param name="key">A key to locate query</param>
        /// <param name="filterParams">AD hoc params - requires <see cref="ReportOptionsData"/></param>
        /// <returns>IEnumerable of patients</returns>
        public override IEnumerable<Patient> LoadAdHocByKey(string key, params object[] filterParams)
        {
            // Only the first parameter is read, and it must be a ReportOptionsData; anything else
            // throws InvalidCastException.
            var options = (ReportOptionsData) filterParams[0];
            var repo = new BasicRallatoRepository<NewPatientSummaryPersistent>(Connection);
            var persistents = repo.LoadAdHocByKey(key, options);

            var transactionsRepository = new BasicRallatoRepository<TransactionPersistent>(Connection);
            // Transactions and recalls are loaded once for the whole selection and matched to
            // patients in memory, which avoids a query per patient.
            var transactions = transactionsRepository.LoadAdHocByKey(TransactionPersistent.NewPatientTransactionsFilterKey,
                options.SelectedProviders, options.SelectedBillingTypes, options.RangeStartDate, options.RangeEndDate);

            var continuingCareRepository = new BasicRallatoRepository<ContinuingCare>(Connection);
            var continuingCares = continuingCareRepository.LoadAdHocByKey("NewPatientContinuingCareFilterKey",
                options.SelectedProviders, options.SelectedBillingTypes, options.RangeStartDate, options.RangeEndDate);

            // The patient query can return several rows per patient, one for each referral, so
            // rows are grouped by patient id: the first row supplies the patient fields and every
            // row becomes a Referral.
            foreach (var grp in persistents.GroupBy(p => p.Id))
            {
                var patient = new Patient(grp.First());
                    // Because of operator precedence, the condition is (Financial AND
                    // ProcedureCodeId nonzero); only then is ProcedureCodeId compared with the
                    // patient id, and every other transaction is matched on PatientId.
                    patient.Transactions = transactions.Where(t =>
                        t.ChartStatus == Rallato.Common.Progress.EChartStatus.Financial &&
                        t.ProcedureCodeId != 0
                            ? t.ProcedureCodeId == patient.Id
                            : t.PatientId == patient.Id).Select(t => new Transaction(t)).ToList();

                    patient.Referrals = grp.Select(r => new Referral(r)).ToList();

                    patient.Recalls = continuingCares.Where(c => c.PatientId == patient.Id)
                        .Select(c => new Recall(c)).ToList();

                // The method is lazy: nothing is queried until the result is enumerated, and each
                // new enumeration runs the grouping and matching again.
                yield return patient;
            }
        }

        /// <summary>
        /// Not supported, will throw an exception when called
        /// </summary>
        /// <param name="persistentObject">Not used</param>
        /// <returns>will throw an exception</returns>
        protected override Patient Convert(NewPatientSummaryPersistent persistentObject)
        {
            // Conversion is done in LoadAdHocByKey because a patient needs several rows and
            // related records, so a single-row conversion does not apply.
            throw new System.NotSupportedException();
        }
        #endregion
    }
}
