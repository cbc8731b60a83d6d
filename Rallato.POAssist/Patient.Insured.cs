using System;
using System.Collections.Generic;
using System.Data;
using Rallato.Common.Patient;
using Rallato.Persist.Core;
using Rallato.PORep.Misc.Guestimate;

namespace Rallato.POAssist
{
    /// <summary>
    /// The patient's insured links as records (admin.insured: carrier, insured party, id number), and the
    /// insurance facts that the Update Patient Information tabs (056) set: the relation to each insured, the
    /// id number with it and the employer. They are kept until DbUpdate writes them with the demographics.
    /// </summary>
    public partial class Patient
    {
        private readonly Dictionary<string, ERelationToPatient> _pendingRelations = new Dictionary<string, ERelationToPatient>();
        private readonly Dictionary<int, string> _pendingIdNums = new Dictionary<int, string>();
        private Employer _pendingEmployer;

        public InsuredRecord PrimInsured => new InsuredRecord(Details.Primdentalinsuredid);

        public InsuredRecord SecInsured => new InsuredRecord(Details.Secdentalinsuredid);

        public InsuredRecord PrimMedInsured => new InsuredRecord(Details.Primmedicalinsuredid);

        public InsuredRecord SecMedInsured => new InsuredRecord(Details.Secmedicalinsuredid);

        private ERelationToPatient? PendingRelation(string column)
        {
            return _pendingRelations.TryGetValue(column, out ERelationToPatient value) ? value : (ERelationToPatient?)null;
        }

        private string PendingIdNum(int insuredId)
        {
            return _pendingIdNums.TryGetValue(insuredId, out string value) ? value : null;
        }

        /// <summary>
        /// DbUpdate's first part: the demographics (DbUpdateDemographics), then the relations, id numbers and
        /// employer set on this object since it was read (a new employer is added first, a known one updated).
        /// </summary>
        private DBOpResult DbUpdatePatientFile()
        {
            DBOpResult result = DbUpdateDemographics();
            if (result.Result != EDBResult.Success)
                return result;
            try
            {
                using (Connection connection = Manager.GetNewConnection())
                {
                    connection.Open();
                    foreach (KeyValuePair<string, ERelationToPatient> relation in _pendingRelations)
                    {
                        // The column is one of the four fixed names of the relation properties.
                        Execute(connection, "UPDATE admin.patient SET " + relation.Key + " = ? WHERE patid = ?", (short)relation.Value, PatientId);
                    }
                    foreach (KeyValuePair<int, string> idNum in _pendingIdNums)
                    {
                        if (idNum.Key == 0)
                            continue;
                        Execute(connection, "UPDATE admin.insured SET idnum = ? WHERE insuredid = ?", idNum.Value ?? string.Empty, idNum.Key);
                        Execute(connection, "UPDATE admin.v_insured SET id_num = ? WHERE insured_id = ?", idNum.Value ?? string.Empty, idNum.Key);
                    }
                    if (_pendingEmployer != null)
                    {
                        if (!_pendingEmployer.Save())
                            return new DBOpResult(EDBResult.Failed);
                        Execute(connection, "UPDATE admin.patient SET empid = ? WHERE patid = ?", _pendingEmployer.EmployerId, PatientId);
                        Execute(connection, "UPDATE admin.v_patient SET employer_id = ? WHERE patient_id = ?", _pendingEmployer.EmployerId, PatientId);
                    }
                }
                _pendingRelations.Clear();
                _pendingIdNums.Clear();
                _pendingEmployer = null;
                _details = null;
                return new DBOpResult(EDBResult.Success);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Could not update patient " + PatientId + ": " + ex.Message);
                return new DBOpResult(EDBResult.Failed);
            }
        }

        private static void Execute(Connection connection, string sql, object value, int id)
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                AddParameter(command, "@value", value);
                AddParameter(command, "@id", id);
                command.ExecuteNonQuery();
            }
        }
    }
}
