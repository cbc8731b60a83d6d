namespace Rallato.Office.API.InactivateProvider.Data
{
    using Rallato.Common.Repository;
    using Rallato.POAssist.Repository;
    using Rallato.Persist.Common;
    using Rallato.Persist.Core;

    /// <summary>
    /// Class InactivateProviderUnitOfWork.
    /// </summary>
    /// <seealso cref="PersistentUnitOfWork" />
    internal class InactivateProviderUnitOfWork : PersistentUnitOfWork, IInactivateProviderUnitOfWork
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InactivateProviderUnitOfWork"/> class.
        /// </summary>
        public InactivateProviderUnitOfWork()
            : this(Persist.Core.Manager.GetNewConnection())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InactivateProviderUnitOfWork" /> class.
        /// </summary>
        /// <param name="connection">The connection.</param>
        public InactivateProviderUnitOfWork(IConnection connection)
            : base(connection)
        {
            // All repositories share this one connection, so their work happens on the same
            // connection as the unit of work.
            this.AddRepository(this.Staff = new StaffRepository(connection));
            this.AddRepository(this.Adjustments = new AdjustmentRepository(connection));
            this.AddRepository(this.AdjustmentTypes = new AdjustmentTypeRepository(connection));
            this.AddRepository(this.Patients = new PatientRepository(connection));
            this.AddRepository(this.Appointments = new AppointmentRepository(connection));
            this.AddRepository(this.Goals = new GoalRepository(connection));
        }

        /// <summary>
        /// Gets the Staff repository.
        /// </summary>
        /// <value>The Staff repository.</value>
        public StaffRepository Staff { get; private set; }

        /// <summary>
        /// Gets the adjustments repository.
        /// </summary>
        /// <value>The adjustments repository.</value>
        public AdjustmentRepository Adjustments { get; private set; }

        /// <summary>
        /// Gets the adjustment types repository.
        /// </summary>
        /// <value>The adjustment types repository.</value>
        public AdjustmentTypeRepository AdjustmentTypes { get; private set; }

        /// <summary>
        /// Gets the Patient repository
        /// </summary>
        public PatientRepository Patients { get; private set; }

        /// <summary>
        /// Gets the appt repository
        /// </summary>
        public AppointmentRepository Appointments { get; private set; }

        /// <summary>
        /// The goal repsitory.
        /// </summary>
        public GoalRepository Goals { get; private set; }
    }
}
