/*
 * Unit of work for provider inactivation that exposes the staff, adjustment, adjustment type,
 * patient, appointment and goal repositories.
 */
namespace Rallato.Office.API.InactivateProvider.Data
{
    using Rallato.Common.Repository;

    public interface IInactivateProviderUnitOfWork : IUnitOfWork
    {
        StaffRepository Staff { get; }
        AdjustmentRepository Adjustments { get; }
        AdjustmentTypeRepository AdjustmentTypes { get; }
        PatientRepository Patients { get; }
        AppointmentRepository Appointments { get; }
        GoalRepository Goals { get; }
    }
}
