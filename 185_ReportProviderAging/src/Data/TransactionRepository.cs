/*
 * Reads provider aging transactions through the ad hoc repository base and turns each record into
 * a Transaction model. Before each conversion it attaches the record's patient, guarantor and
 * family aging. Every lookup is cached by id in dictionaries that live as long as the repository,
 * so rows of the same family reuse earlier loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Persist;
using Rallato.POAssist.Repository;
using Rallato.Common.Progress;
using Rallato.Persist.Core;

using Rallato.Persist.Common;
using Rallato.Common.Patient;
using Report.ProviderAging.Models;

namespace Report.ProviderAging.Data
{
    public class TransactionRepository : ReadonlyAdhocRepository<Transaction, global::Report.ProviderAging.Data.TransactionPersistent>
    {
        public TransactionRepository(IConnection connection) : base(connection)
        {
        }

        #region Implementation of ReadonlyAdhocRepository<Transaction, TransactionPersistent>

        protected override Transaction Convert(TransactionPersistent persistentObject)
        {
            // Must run before the Transaction constructor, which copies Patient, Guarantor and
            // Aging from the record.
            LoadJoinedRecords(persistentObject);
            return new Transaction( persistentObject );
        }

        #endregion

        #region Joined records

        /// <summary>
        /// Patients and guarantors share this cache, so a guarantor who is also a patient is loaded
        /// only once.
        /// </summary>
        private readonly Dictionary<int, Report.Common.Models.Patient> _patients = new Dictionary<int, Report.Common.Models.Patient>();
        private readonly Dictionary<int, Aging> _agings = new Dictionary<int, Aging>();

        /// <summary>
        /// The transaction's patient and guarantor (with phone, privacy request and guarantor note) and the
        /// family's aging record, each read once per id.
        /// </summary>
        private void LoadJoinedRecords(TransactionPersistent record)
        {
            record.Patient = GetOrLoad(_patients, record.PatientId, LoadPatient);
            record.Guarantor = GetOrLoad(_patients, record.GuarantorId, LoadPatient);
            record.Aging = GetOrLoad(_agings, record.GuarantorId,
                id => EntityCollection<Aging>.LoadBySqlStatement(Connection, Properties.Resources.SelectAging, new object[] { id }).FirstOrDefault());
        }

        private static T GetOrLoad<T>(Dictionary<int, T> loaded, int id, Func<int, T> load)
        {
            if (!loaded.TryGetValue(id, out var value))
            {
                // A null result is stored too, so a missing patient or aging is not queried again.
                loaded[id] = value = load(id);
            }
            return value;
        }

        private Report.Common.Models.Patient LoadPatient(int id)
        {
            var patient = new Report.Common.Models.Patient();
            // If the patient row fails to load, null is returned and the details query is skipped.
            if (!patient.Load<Report.Common.Models.Patient>(new object[] { id }, Connection))
            {
                return null;
            }
            // One row: chart number, phone, privacy flags, guarantor note.
            if (Connection.ExecuteSQLQuerySelect(Properties.Resources.SelectPatientDetails, new SPParamTuple("@p0", id)).FirstOrDefault() is List<object> details)
            {
                patient.ChartNumber = details[0] as string;
                patient.Phone = details[1] as string;
                // A database null privacy value maps to NoPrivacyRequest, and a note column that
                // is not a string gives no GuarantorNote.
                patient.Privacy = details[2] is DBNull ? EPrivacyFlag.NoPrivacyRequest : (EPrivacyFlag)System.Convert.ToInt16(details[2]);
                patient.GuarantorNote = details[3] is string note ? new Report.Common.Models.GuarantorNote { Note = note } : null;
            }
            return patient;
        }

        #endregion
    }
}
