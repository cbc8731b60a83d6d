using System;
using System.Data;
using Rallato.Common.Patient;
using Rallato.Persist.Core;

namespace Rallato.POAssist
{
    /// <summary>
    /// The family and insurance facts that the questionnaires (074) pre-fill from: family position, head of house,
    /// spouse, best time to call and the patient's relation to and id number with each insured.
    /// </summary>
    public partial class Patient
    {
        public EFamilyPosition FamPos
        {
            get { LoadMore(); return (EFamilyPosition)_familyPosition; }
        }

        public int GetEmployerId() => Details.Employer_id;

        public bool HasPrimaryMedicalInsurance => Details.Primmedicalinsuredid != 0;

        public bool HasSecondaryMedicalInsurance => Details.Secmedicalinsuredid != 0;

        public bool IsHeadOfHouse => Convert.ToInt32(Scalar("SELECT isheadofhouse FROM admin.patient WHERE patid = ?", PatientId) ?? 0) != 0;

        public string BestTime => Convert.ToString(Scalar("SELECT besttime FROM admin.patient WHERE patid = ?", PatientId) ?? string.Empty).Trim();

        public ERelationToPatient PriInsRelationship { get => PendingRelation("priminsrel") ?? Relation("priminsrel"); set => _pendingRelations["priminsrel"] = value; }
        public ERelationToPatient SecInsRelationship { get => PendingRelation("secinsrel") ?? Relation("secinsrel"); set => _pendingRelations["secinsrel"] = value; }
        public ERelationToPatient PriMedInsRelationship { get => PendingRelation("primmedinsrel") ?? Relation("primmedinsrel"); set => _pendingRelations["primmedinsrel"] = value; }
        public ERelationToPatient SecMedInsRelationship { get => PendingRelation("secmedinsrel") ?? Relation("secmedinsrel"); set => _pendingRelations["secmedinsrel"] = value; }

        public string PrimaryDentalInsuranceIDNum { get => PendingIdNum(Details.Primdentalinsuredid) ?? IdNum(Details.Primdentalinsuredid); set => _pendingIdNums[Details.Primdentalinsuredid] = value; }
        public string SecondaryDentalInsuranceIDNum { get => PendingIdNum(Details.Secdentalinsuredid) ?? IdNum(Details.Secdentalinsuredid); set => _pendingIdNums[Details.Secdentalinsuredid] = value; }
        public string PrimaryMedicalInsuranceIDNum { get => PendingIdNum(Details.Primmedicalinsuredid) ?? IdNum(Details.Primmedicalinsuredid); set => _pendingIdNums[Details.Primmedicalinsuredid] = value; }
        public string SecondaryMedicalInsuranceIDNum { get => PendingIdNum(Details.Secmedicalinsuredid) ?? IdNum(Details.Secmedicalinsuredid); set => _pendingIdNums[Details.Secmedicalinsuredid] = value; }

        /// <summary>The married member of the same family other than this patient, or null.</summary>
        public Patient Spouse
        {
            get
            {
                object id = Scalar("SELECT p.patid FROM admin.patient p JOIN admin.patient me ON me.patid = ? " +
                    "WHERE p.guarid = me.guarid AND p.patid <> me.patid AND p.fampos = 2", PatientId);
                return id == null ? null : new Patient(Convert.ToInt32(id));
            }
        }

        private ERelationToPatient Relation(string column)
        {
            // The column name is one of the four fixed names above.
            object value = Scalar("SELECT " + column + " FROM admin.patient WHERE patid = ?", PatientId);
            return value == null ? default(ERelationToPatient) : (ERelationToPatient)Convert.ToInt32(value);
        }

        private static string IdNum(int insuredId)
        {
            if (insuredId == 0)
            {
                return null;
            }
            object value = Scalar("SELECT id_num FROM admin.v_insured WHERE insured_id = ?", insuredId);
            return value == null ? null : Convert.ToString(value).Trim();
        }

        private static object Scalar(string sql, int id)
        {
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    IDbDataParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@id";
                    parameter.Value = id;
                    command.Parameters.Add(parameter);
                    object value = command.ExecuteScalar();
                    return value == null || value is DBNull ? null : value;
                }
            }
        }
    }
}
