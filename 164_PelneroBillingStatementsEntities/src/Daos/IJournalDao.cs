/*
 * Declares journal writes for a patient and provider id: a statement's please-pay text, a phone
 * text consent change, and a request to pay with amount and phone, plus reading consent entries
 * back; each runs on a caller-supplied connection.
 */
using System.Collections.Generic;
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements.Entities.Daos {
	public interface IJournalDao {
		void SaveBillingStatement(string pleasePay, int patientId, string providerId, IConnection connection);
		void SavePhoneTextConsent(int patientId, string providerId, string addOrRemove, string resource,  IConnection connection);
		void SaveRequestToPay(int patientId, string providerId, decimal amount, string phone, IConnection connection);
		List<string> LoadPhoneTextConsent(int patientId, IConnection connection);
	}
}
