/*
 * Opens or takes one connection and registers the report's repositories on it. Every repository
 * shares that connection. Each typed repository turns its persistent rows into the matching model
 * through the given factory.
 */
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.POAssist.Repository;
using Report.Common.Data;
using Report.Common.Models;
using Report.ScheduleSummary.Models;
using Appointment = Report.ScheduleSummary.Models.Appointment;

namespace Report.ScheduleSummary.Data
{
	public sealed class UnitOfWork : PersistentUnitOfWork
	{
		/// <summary>
		/// Without an argument, a new connection is obtained from Manager.
		/// </summary>
		public UnitOfWork() : this(Manager.GetNewConnection())
		{
		}

		public UnitOfWork(Rallato.Persist.Common.IConnection connection) : base(connection)
		{
			AddRepository(new ProviderRepository());
			AddRepository(
				new PersistentRepository<WeekSchedule, SchedulePersistent>(connection, p => new WeekSchedule(p)));
			AddRepository(
				new PersistentRepository<Transaction, TransactionPersistent>(connection, p => new Transaction(p)));
			AddRepository(
				new PersistentRepository<Appointment, AppointmentPersistent>(connection, p => new Appointment(p)));
		}
	}
}
