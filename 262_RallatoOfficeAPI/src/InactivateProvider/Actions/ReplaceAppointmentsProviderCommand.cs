/*
 * Moves appointments off the provider being inactivated and onto the replacement. Execute loads
 * the provider's appointments once in a fixed sort order. It then runs two passes over them:
 * unscheduled appointments first, then appointments dated today or later that are not completed.
 * Each selected appointment goes through UpdateAppointment. That method swaps the provider fields,
 * checks the replacement's schedule for a clashing pattern, writes an audit line and saves the
 * appointment. A failed save is retried once, after dangling procedure links have been pruned. Any
 * failure that remains is raised as an InactivateProviderException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Appointment;
using Rallato.Common.Repository;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider.Actions
{
    public class ReplaceAppointmentsProviderCommand : InactivateProviderCommandBase
    {
        public ReplaceAppointmentsProviderCommand(
            IInactivateProviderUnitOfWork unitOfWork,
            IInactivateProviderAuditLog auditLog,
            IInactivateProviderLogger logger): base(unitOfWork, auditLog, logger)
        {
        }

        public override string StepName => "Replace the provider assigned to applicable appointments";

        public override void Execute(IInactivateProviderContext context)
        {
            ReplaceProviders(context);
        }

        protected virtual void ReplaceProviders(IInactivateProviderContext context)
        {
            // The sort on begin time, operatory, status, duration and patient name sets the order
            // in which appointments are updated and their audit lines are written.
            var orderedApptsByProvider = UnitOfWork.Appointments
                .LoadByProviderId(context.Provider.Id)
                .OrderBy(a => a.BeginningDateTime)
                .ThenBy(a => a.OperatoryId)
                .ThenBy(a => a.StatusString)
                .ThenBy(a => a.Duration)
                .ThenBy(a => a.PatientName);

            // Both passes receive the same sorted sequence, so each one filters it independently
            // rather than consuming it.
            ReplaceProviderForUnscheduledAppointments(context.Provider, context.ReplacementProvider, orderedApptsByProvider);
            ReplaceProviderForFutureIncompleteAppointments(context.Provider, context.ReplacementProvider, orderedApptsByProvider);
        }

        protected virtual void ReplaceProviderForFutureIncompleteAppointments(
            Provider contextProvider,
            Provider replacementProvider,
            IEnumerable<Appointment> appointments)
        {
            Logger?.LogStatus("Changing the provider assigned to applicable APPOINTMENTS...");

            // The comparison uses the date part on both sides against local time, so an
            // appointment later today still counts; for example, an appointment dated today at
            // 08:00 qualifies when run at 15:00 if it is not completed.
            var appointmentsToUpdate = appointments.Where(a => a.AppointmentDate.Date >= DateTime.Now.Date && !a.IsCompleted);

            if (appointmentsToUpdate.Any())
            {
                foreach (var appointment in appointmentsToUpdate)
                {
                    UpdateAppointment(contextProvider, replacementProvider, appointment);
                }

                Logger?.LogMessage("Applicable APPOINTMENTS, that are scheduled for a future date, and have not been completed, changed to " +
                                   replacementProvider.Id + ".");
            }
        }

        protected virtual void ReplaceProviderForUnscheduledAppointments(
            Provider contextProvider,
            Provider replacementProvider,
            IEnumerable<Appointment> appointments)
        {
            Logger?.LogStatus("Changing the provider assigned to applicable UNSCHEDULED APPOINTMENTS...");

            var appointmentsToUpdate = appointments.Where(a => a.IsUnscheduled);

            if (appointmentsToUpdate.Any())
            {
                foreach (var appointment in appointmentsToUpdate)
                {
                    UpdateAppointment(contextProvider, replacementProvider, appointment);
                }

                Logger?.LogMessage("Applicable UNSCHEDULED APPOINTMENTS changed to " +
                                   replacementProvider.Id + ".");
            }
        }

        /// <summary>
        /// Each provider field is checked on its own, so an appointment where the old provider is
        /// both primary and additional gets both fields replaced.
        /// </summary>
        protected virtual void UpdateAppointment(Provider contextProvider, Provider replacementProvider,
            Appointment appointment)
        {
            if (appointment.ProviderId == contextProvider.Id)
                appointment.ProviderId = replacementProvider.Id;

            if (appointment.AdditionalProviderId == contextProvider.Id)
                appointment.AdditionalProviderId = replacementProvider.Id;

            // Only scheduled appointments have time slots, so the overlap check against the
            // replacement's schedule runs only on this branch.
            if (appointment.IsUnscheduled)
            {
                AuditLog.AppointmentsSection.AddUnscheduledAppointmentDetailsLine(appointment);
            }
            else
            {
                // The flag starts false for each appointment and is set only by
                // ProcessAppointmentsOverlapping, which passes it back by reference into the
                // scheduled audit line.
                var isPatternCleared = false;

                ProcessAppointmentsOverlapping(replacementProvider, appointment, ref isPatternCleared);

                // The audit line is added before the save, so an appointment whose save then fails
                // still has its line in AuditLog.
                AuditLog.AppointmentsSection.AddScheduledAppointmentDetailsLine(appointment, isPatternCleared);
            }

            // If the first save fails, the procedure list is pruned and the save is tried exactly
            // once more. The step throws only when pruning removed nothing or the second save also
            // fails.
            if (!UnitOfWork.Appointments.Update(appointment))
            {
                if (BadProcedureLinks(appointment))
                {
                    if (UnitOfWork.Appointments.Update(appointment))
                    {
                        return;
                    }
                }

                throw new InactivateProviderException(this, new Exception("Could not update an appointment."));
            }
        }

        /// <summary>
        /// Removes procedure entries that point at nothing. An entry is dropped when its PID is 0.
        /// It is also dropped when its PType is 0 and no ProcedureCode has that ID, or when its
        /// PType is 1 and no TxProcedure has that ID. Entries with any other PType are kept. The
        /// method returns true only when something was removed, which tells UpdateAppointment that
        /// a retry is worth making.
        /// </summary>
        private bool BadProcedureLinks(Appointment appointment)
        {
            IRepository<TxProcedure> TxProcedureRepo = UnitOfWork.GetRepository<TxProcedure>();
            IRepository<ProcedureCode> ProcedureCodeRepo = UnitOfWork.GetRepository<ProcedureCode>();

            bool bchgd = false;
            List<ApptProcedureInfo> procs = appointment.Procedures;

            // The loop walks backwards so that removing an entry does not shift the entries still
            // to be visited. A null list gives zero iterations and a result of false.
            for (int i = (procs != null) ? procs.Count : 0; i > 0; i--)
            {
                var item = procs[i - 1];
                if (item.PID == 0)
                {
                    procs.Remove(item);
                    bchgd = true;
                }
                else
                {
                    if (item.PType == 0)
                    {
                        if (ProcedureCodeRepo.LoadByID(item.PID) == null)
                        {
                            procs.Remove(item);
                            bchgd = true;
                        }
                    }
                    else if (item.PType == 1)
                    {
                        if (TxProcedureRepo.LoadByID(item.PID) == null)
                        {
                            procs.Remove(item);
                            bchgd = true;
                        }
                    }
                }
            }

            if (bchgd)
            {
                appointment.Procedures = procs;
            }
            // Assigning the list back puts the pruned procedures on the appointment before the
            // second save.
            return bchgd; // True to try again
        }

        /// <summary>
        /// Looks for replacement-provider appointments that overlap the given one in time. If the
        /// pattern of any of them overlaps, it clears the updated appointment's pattern and sets
        /// the flag.
        /// </summary>
        private void ProcessAppointmentsOverlapping(
            Provider replacementProvider,
            Appointment appointmentToUpdate,
            ref bool isPatternCleared)
        {
            // Overlap is half-open: the appointment must start before the other one ends and end
            // after the other one starts. So 09:00–10:00 against 10:00–11:00 does not match, but
            // 09:00–10:00 against 09:30–10:30 does.
            var replacementProviderAppts =
                UnitOfWork.Appointments.LoadByProviderId(replacementProvider.Id)
                    .Where(a => appointmentToUpdate.BeginningDateTime < a.EndingDateTime
                                && appointmentToUpdate.EndingDateTime > a.BeginningDateTime);

            if (!replacementProviderAppts.Any())
            {
                return;
            }

            // The loop stops at the first pattern clash, because once the pattern is cleared there
            // is nothing left to clear.
            foreach (var appointment in replacementProviderAppts)
            {
                if (appointmentToUpdate.PatternOverlaps(appointment))
                {
                    appointmentToUpdate.ClearPattern();
                    isPatternCleared = true;
                    break;
                }
            }
        }
    }
}
