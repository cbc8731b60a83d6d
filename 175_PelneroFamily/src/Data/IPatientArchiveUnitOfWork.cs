/*
 * Groups the repositories that the archive commands use, on top of IUnitOfWork. One object passed
 * to each command then reaches patients, notes, recalls, insurances, referrals, appointments,
 * journal entries, adjustments and entity links.
 */
using Rallato.Common.Repository;

namespace Pelnero.Family.Data
{
	public interface IPatientArchiveUnitOfWork : IUnitOfWork
	{
		PatientRepository Patients { get; }
		WebPatientRepository WebPatients { get; }
		NotesRepository Notes { get; }
		RecallPendingRepository RecallPendings { get; }
		EmployerRepository Employers { get; }
		ReferralRepository Referrals { get; }
		InsuranceRepository Insurances { get; }
		AppointmentRepository Appointments { get; }
		TransactionRepository Transactions { get; }
		OfficeJournalEntryRepository OfficeJournalEntries { get; }
		ProviderRepository Providers { get; }
		AdjustmentRepository Adjustments { get; }
		AdjustmentTypeRepository AdjustmentTypes { get; }
		EntityLinkRepository EntityLink { get; }
	}
}
