/*
 * Declares loading a patient's account note as text, optionally on a supplied connection.
 */
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements.Entities.Daos {
	public interface IAccountNoteDao {
		string LoadAccountNote(int patientId);
		string LoadAccountNote(int patientId, IConnection connection);
	}
}
