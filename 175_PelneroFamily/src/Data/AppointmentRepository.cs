/*
 * Loads a patient's appointments as models and deletes appointments. After each successful delete,
 * it also marks the appointment history rows whose parent is that appointment. Each
 * AppointmentRecord becomes an Appointment model through Convert.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using Rallato.POAssist.Repository;
using Rallato.PORep;
using Rallato.Persist.Common;
using Models = Pelnero.Family.Models;

namespace Pelnero.Family.Data
{
    public class AppointmentRepository : PersistentBaseRepository<Pelnero.Family.Models.Appointment, AppointmentRecord>
    {
        public AppointmentRepository(IConnection connection) : base(connection)
        {
        }

        #region Methods
        protected override Pelnero.Family.Models.Appointment Convert(AppointmentRecord persistentObject)
        {
            return new Pelnero.Family.Models.Appointment(persistentObject);
        }

        /// <summary>
        /// Load all patient appointments existing in db
        /// </summary>
        /// <param name="patientId">Patient ID</param>
        /// <returns>List of patient appointments as IEnumerable</returns>
        public virtual IEnumerable<Models.Appointment> LoadPatientAppointments(Int32 patientId)
        {
            var records = AppointmentRecord.GetAppointmentsForPatient(Connection, patientId);
            // Select is deferred, so each record is converted only when the caller enumerates the
            // result.
            return records.Select(p => Convert(p));
        }

        public override bool Delete(Models.Appointment entity)
        {
            // History rows are touched only when the base delete reports success. If it returns
            // false, the history is left as it is and false is returned.
            if (base.Delete(entity))
            {
                var apptHistoryRecords = ApptHistRecord.GetAppointmentsForParentApptid(this.Connection, entity.Id);
                foreach (var apptHistoryRecord in apptHistoryRecords)
                {
                    // Each history row is flagged with a deleted type rather than removed, and
                    // each is saved with its own Update on the same connection.
                    apptHistoryRecord.Deletedflag = (byte)ApptHistRecord.EApptTypes.DeleteApptFromArchivedList;
                    apptHistoryRecord.Update(Connection);
                }
                return true;
            }
            return false;
        }

        #endregion
    }
}
