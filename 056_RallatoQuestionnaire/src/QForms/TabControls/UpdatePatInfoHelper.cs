using System;
using System.Data;
using System.Linq;
using Rallato.Common.Questionaire;
using Rallato.Persist.Core;
using Rallato.POAssist;
using Rallato.PORep.Misc.Guestimate;

namespace Rallato.Questionnaire.QForms.TabControls
{
    /// <summary>
    /// The address steps of the insurance tabs' subscriber update, and the patient's insured links that the
    /// host (UpdatePatientInfoFormEx) sets after it: a new plan's insured (admin.insured and admin.v_insured)
    /// and the slot of the question (admin.patient and admin.v_patient).
    /// </summary>
    public static class UpdatePatInfoHelper
    {
        /// <summary>The patient's insured columns of the question's slot: admin.patient's, admin.v_patient's.</summary>
        private static string[] SlotColumns(EQResponseType type)
        {
            switch (type)
            {
                case EQResponseType.PriDentInsAll:
                case EQResponseType.PriDentInsBrief:
                    return new[] { "priminsuredid", "primdentalinsuredid" };
                case EQResponseType.SecDentInsAll:
                case EQResponseType.SecDentInsBrief:
                    return new[] { "secinsuredid", "secdentalinsuredid" };
                case EQResponseType.PriMedInsAll:
                case EQResponseType.PriMedInsBrief:
                    return new[] { "primmedinsuredid", "primmedicalinsuredid" };
                default:
                    return new[] { "secmedinsuredid", "secmedicalinsuredid" };
            }
        }

        /// <summary>The insured id of the patient's slot for the question (0: none).</summary>
        public static int SlotInsuredId(Patient patient, EQResponseType type)
        {
            return Convert.ToInt32(Scalar("SELECT " + SlotColumns(type)[0] + " FROM admin.patient WHERE patid = ?", patient.PatientId) ?? 0);
        }

        /// <summary>The id number of an insured (admin.v_insured), null when there is none.</summary>
        public static string IdNum(int insuredId)
        {
            return insuredId == 0 ? null : Convert.ToString(Scalar("SELECT id_num FROM admin.v_insured WHERE insured_id = ?", insuredId));
        }

        /// <summary>Adds an insured for a new plan: the patient is the insured party of the carrier; gives its id.</summary>
        public static int AttachNewPlan(Patient patient, int carrierId, bool medical)
        {
            var insured = new InsuredRecord { CarrierId = carrierId, InsPartyId = patient.PatientId, Ins = (short)(medical ? 1 : 0), IdNum = string.Empty };
            if (!insured.Insert())
                return 0;
            int insuredId = insured.InsuredId;
            Execute("INSERT INTO admin.v_insured (insured_id, ins_plan_id, ins_party_id, ins_type, id_num) VALUES (?, ?, ?, ?, ?)", insuredId, carrierId, patient.PatientId, (short)(medical ? 1 : 0), string.Empty);
            return insuredId;
        }

        /// <summary>Removes a new plan's insured when its update was declined or failed.</summary>
        public static void RemovePlan(int insuredId)
        {
            new InsuredRecord(insuredId).Delete();
            Execute("DELETE FROM admin.v_insured WHERE insured_id = ?", insuredId);
        }

        /// <summary>
        /// Makes the insured the patient's insured of the question's slot. When the slot held another insured,
        /// a subscriber id the update wrote onto that one (it differs from oldIdNum, read before the update)
        /// goes to the new insured, and the old one gets its own back.
        /// </summary>
        public static void LinkInsured(Patient patient, EQResponseType type, int insuredId, int oldInsuredId, string oldIdNum)
        {
            if (insuredId == oldInsuredId)
                return;
            string[] columns = SlotColumns(type);
            Execute("UPDATE admin.patient SET " + columns[0] + " = ? WHERE patid = ?", insuredId, patient.PatientId);
            Execute("UPDATE admin.v_patient SET " + columns[1] + " = ? WHERE patient_id = ?", insuredId, patient.PatientId);
            string written = IdNum(oldInsuredId);
            if (oldInsuredId != 0 && written != oldIdNum)
            {
                SetIdNum(oldInsuredId, oldIdNum);
                SetIdNum(insuredId, written);
            }
        }

        /// <summary>Makes the carrier the plan of the insured (admin.insured and admin.v_insured).</summary>
        public static void SetCarrier(int insuredId, int carrierId)
        {
            Execute("UPDATE admin.insured SET insplanid = ? WHERE insuredid = ?", carrierId, insuredId);
            Execute("UPDATE admin.v_insured SET ins_plan_id = ? WHERE insured_id = ?", carrierId, insuredId);
        }

        private static void SetIdNum(int insuredId, string idNum)
        {
            Execute("UPDATE admin.insured SET idnum = ? WHERE insuredid = ?", idNum ?? string.Empty, insuredId);
            Execute("UPDATE admin.v_insured SET id_num = ? WHERE insured_id = ?", idNum ?? string.Empty, insuredId);
        }

        private static object Scalar(string sql, params object[] values)
        {
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = Command(connection, sql, values))
                {
                    object value = command.ExecuteScalar();
                    return value is DBNull ? null : value;
                }
            }
        }

        private static void Execute(string sql, params object[] values)
        {
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = Command(connection, sql, values))
                    command.ExecuteNonQuery();
            }
        }

        private static IDbCommand Command(Connection connection, string sql, object[] values)
        {
            IDbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            foreach (object value in values)
            {
                IDbDataParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + command.Parameters.Count;
                parameter.Value = value;
                command.Parameters.Add(parameter);
            }
            return command;
        }

        /// <summary>True when the grid's list holds a health history item of the id (the medical alert tab's match of both sides).</summary>
        public static bool FindIdInBindingSource(System.Windows.Forms.BindingSource source, int id)
        {
            return source != null && source.List.OfType<Rallato.Questionnaire.Questions.HealthHistoryListItem>().Any(item => item.Id == id);
        }

        /// <summary>True when the grid's list holds a health history item of the name.</summary>
        public static bool FindIdInBindingSource(System.Windows.Forms.BindingSource source, string name)
        {
            return source != null && source.List.OfType<Rallato.Questionnaire.Questions.HealthHistoryListItem>().Any(item => item.Name == name);
        }

        /// <summary>True when another member of the patient's family lives at the patient's address (the same addrid).</summary>
        public static bool FamilyMemberWithSameAddress(Patient patient)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM admin.patient p JOIN admin.patient me ON me.patid = ? " +
                "WHERE p.guarid = me.guarid AND p.patid <> me.patid AND me.addrid <> 0 AND p.addrid = me.addrid", patient.PatientId)) > 0;
        }

        /// <summary>Stores the patient's address as a new address row and gives it to the patient alone (admin.patient addrid).</summary>
        public static void AddAsNewAddressToPatient(Patient patient)
        {
            patient.Address.AddressId = 0;
            if (patient.Address.DbAdd().OperationSuccessful)
                Execute("UPDATE admin.patient SET addrid = ? WHERE patid = ?", patient.Address.AddressId, patient.PatientId);
        }
    }
}
