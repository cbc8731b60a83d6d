using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Rallato.Common.Appointment;
using Rallato.Common.Claims;
using Rallato.Common.Mouth;
using Rallato.Common.Progress;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;
using Rallato.PORep.Progress;

namespace Rallato.Shared.UIPOAssist
{
    /// <summary>
    /// The native modules' procedure saves (278's Module1): a procedure record written, a treatment-planned
    /// procedure set complete, a procedure deleted (after the question where the module asks for one).
    /// </summary>
    public static class ProcedureUILogicUnitOfWork
    {
        /// <summary>Completes one treatment-planned procedure today, keeping its planned date.</summary>
        public static bool SetTxComplete(ProcedureContainer procedure)
        {
            if (procedure.TpDate == DateTime.MinValue)
                procedure.TpDate = procedure.Date;
            return Complete(procedure);
        }

        /// <summary>Completes the patient's procedures today (each keeps the planned date that its TpDate holds); throws where one cannot be written, so that the caller rolls back.</summary>
        public static void CompleteProcedures(ProcedureContainer[] procedures, Patient patient)
        {
            ProcedureContainer done = procedures.FirstOrDefault(p => p.ChartStatus == EChartStatus.Completed);
            if (done != null)
                throw new InvalidOperationException("Procedure " + done.ProcedureId + " is already complete.");
            foreach (ProcedureContainer procedure in procedures)
            {
                if (!Complete(procedure))
                    throw new InvalidOperationException("Procedure " + procedure.ProcedureId + " could not be set complete.");
            }
        }

        /// <summary>Writes the procedure's record as the module changed it.</summary>
        public static bool UpdateProcedure(ProcedureContainer procedure, bool overrideProcedureFlag)
        {
            procedure.OverrideProcedureFlag = overrideProcedureFlag;
            return procedure.ProcedureId != 0 && procedure.ToRecord().Update();
        }

        /// <summary>Deletes the procedure's row; with byQuery the user is asked first and No keeps it.</summary>
        public static bool DeleteProcedure(int procedureId, bool byQuery)
        {
            var record = new ProcedureRecord(procedureId);
            if (record.ProcedureId != procedureId || procedureId == 0)
                return false;
            if (byQuery && MessageBox.Show("Delete the selected procedure?", "Delete Procedure", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;
            return record.Delete();
        }

        /// <summary>
        /// Completes the appointment's procedures that the appointment book checked: the JSON is the list of
        /// its procedure links as the appointment keeps them (ApptProcedureInfo: [{"PType":1,"PID":procid}, ...];
        /// type 1 a planned procedure of the patient, set complete today; type 0 a procedure code, posted
        /// complete today by the appointment's provider). All or none are written; false for an unknown
        /// appointment, a link that is not on it, a planned procedure of another patient or one already complete.
        /// </summary>
        public static bool CompleteApptRecProcedures(int apptId, string json)
        {
            var appt = new AppointmentRecord(apptId);
            if (apptId == 0 || appt.ApptId != apptId)
                return false;
            List<ApptProcedureInfo> chosen;
            try
            {
                chosen = JsonConvert.DeserializeObject<List<ApptProcedureInfo>>(json ?? string.Empty);
            }
            catch (JsonException ex)
            {
                Console.WriteLine("Appointment " + apptId + ": the procedures to complete could not be read: " + ex.Message);
                return false;
            }
            List<ApptProcedureInfo> onAppt = appt.Procedures;
            if (chosen == null || chosen.Count == 0 || chosen.Any(c => !onAppt.Any(a => a.PID == c.PID && a.PType == c.PType)))
                return false;
            var patient = new Patient(appt.PatientId);
            Connection connection = Manager.GetNewConnection();
            try
            {
                connection.Open(true);
                foreach (ApptProcedureInfo link in chosen)
                {
                    if (link.PType == 1)
                    {
                        var planned = new ProcedureContainer(new ProcedureRecord(connection, link.PID), EClaimInsType.None);
                        if (planned.PatientId != appt.PatientId || planned.ChartStatus == EChartStatus.Completed)
                            throw new InvalidOperationException("Procedure " + link.PID + " is not an open procedure of the appointment's patient.");
                        if (planned.TpDate == DateTime.MinValue)
                            planned.TpDate = planned.Date;
                        planned.ChartStatus = EChartStatus.Completed;
                        planned.Date = DateTime.Today;
                        if (!planned.ToRecord().Update(connection))
                            throw new InvalidOperationException("Procedure " + link.PID + " could not be set complete.");
                    }
                    else
                    {
                        var posted = ProcedureContainer.SetupCreateContainer(patient, link.PID, EChartStatus.Completed, ERallatoToothNumber.Mouth, ERallatoToothNumber.Mouth, EClaimInsType.None);
                        if (!posted.DbAdd(connection, patient, appt.ProviderId, false).OperationSuccessful)
                            throw new InvalidOperationException("Procedure code " + link.PID + " could not be posted.");
                    }
                }
                connection.Commit();
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error completing the procedures of appointment " + apptId + ": " + ex.Message);
                connection.Rollback();
                return false;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Writes the native module's new procedures (their records as it filled them) as new rows, all or none.
        /// The referral id number and its kind go with the referral onto the claim that a procedure is posted to
        /// (admin.claiminfo refid, refidtype, refidnum: the claim's referring provider).
        /// </summary>
        public static bool CreateProcedures(List<ProcedureContainer> procedures, int referralIdNumType, string idNumber)
        {
            if (procedures == null || procedures.Count == 0)
                return false;
            Connection connection = Manager.GetNewConnection();
            try
            {
                connection.Open(true);
                foreach (ProcedureContainer procedure in procedures)
                {
                    ProcedureRecord record = procedure.ToRecord();
                    if (record.PatientId == 0 || record.ProcCodeId == 0)
                        throw new InvalidOperationException("A new procedure needs its patient and its code.");
                    record.ProcedureId = 0;
                    if (record.CreateDate == DateTime.MinValue)
                        record.CreateDate = DateTime.Now;
                    if (!record.Insert(connection))
                        throw new InvalidOperationException("Procedure code " + record.ProcCodeId + " could not be written.");
                    procedure.ProcedureId = record.ProcedureId;
                    if (record.ClaimId != 0 && record.ReferralId != 0)
                        connection.ExecuteSQLNonQuery("UPDATE admin.claiminfo SET refid = ?, refidtype = ?, refidnum = ? WHERE claiminfid = (SELECT claiminfid FROM admin.claim WHERE claimid = ?)",
                            new SPParamTuple("@refid", record.ReferralId), new SPParamTuple("@refidtype", (short)referralIdNumType),
                            new SPParamTuple("@refidnum", idNumber ?? string.Empty), new SPParamTuple("@claimid", record.ClaimId));
                }
                connection.Commit();
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error creating procedures: " + ex.Message);
                connection.Rollback();
                return false;
            }
            finally
            {
                connection.Close();
            }
        }

        private static bool Complete(ProcedureContainer procedure)
        {
            if (procedure.ChartStatus == EChartStatus.Completed)
                return false;
            procedure.ChartStatus = EChartStatus.Completed;
            procedure.Date = DateTime.Today;
            return procedure.ToRecord().Update();
        }
    }
}
