/*
 * Declares a check for whether the program is running in tutor mode.
 */
namespace Pelnero.BillingStatements.Entities.Daos {
	public interface ITutorDao {
		bool InTutorMode();
	}
}
