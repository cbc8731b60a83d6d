/*
 * Walks through all of the patient's appointments. Pinboard appointments that are today, past or
 * unscheduled are only taken off the pinboard. Future or broken appointments get an office journal
 * entry and are then deleted.
 */
using Pelnero.Family.Data;
using Pelnero.Family.Models;

namespace Pelnero.Family.Business.PatientArchive.Commands
{
	internal class ClearAppointmentsCommand : ArchiveCommandBase
	{
		private readonly IPatientArchiveUnitOfWork _unitOfWork;

		public ClearAppointmentsCommand(IPatientArchiveUnitOfWork unitOfWork)
		{
			_unitOfWork = unitOfWork;
		}

		public override string StepName => "Clear Appointments";

		public override void Execute(IPatientArchiveContext context)
		{
			foreach(var appointment in _unitOfWork.Appointments.LoadPatientAppointments(context.Patient.Id))
			{
				if(appointment.IsToday || appointment.IsUnscheduled || appointment.IsPast)
				{
					if(appointment.IsOnPinboard)
					{
						appointment.PBoard = 0;
						if(!_unitOfWork.Appointments.Update(appointment))
						{
							throw new PatientArchiveException(this, null);
						}
						// This continue skips the future-or-broken check, so an appointment
						// cleared from the pinboard here is never also deleted.
						continue;
					}
				}
				// Appointments that match neither branch are left untouched.
				if(appointment.IsFuture || appointment.IsBroken)
				{
					var journalEntryAdded = _unitOfWork.OfficeJournalEntries.AddOfficeJournalEntryForArchivedAppointment(new OfficeJournalEntry(appointment, -1L));
					var deleted = _unitOfWork.Appointments.Delete(appointment);
					// Both calls run before the check, so the delete is attempted even if the
					// journal entry failed; either failure throws.
					if(!journalEntryAdded || !deleted)
					{
						throw new PatientArchiveException(this, null);
					}
				}
			}
		}
	}
}
