/*
 * Declares loading a guarantor note and its date, both as strings keyed by patient id, each also
 * on a supplied connection.
 */
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements.Entities.Daos {
	public interface IGuarantorNoteDao {
		string LoadGuarantorNote(int patientId);
		string LoadGuarantorNote(int patientId, IConnection connection);
		string LoadGuarantorNoteDate(int patientId);
		string LoadGuarantorNoteDate(int patientId, IConnection connection);
	}
}
