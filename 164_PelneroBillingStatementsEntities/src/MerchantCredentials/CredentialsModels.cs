/*
 * Holds merchant payment credentials: a POS provider name and a nested Worldpay account token,
 * account id, acceptor id and terminal id.
 */
namespace Pelnero.BillingStatements.Entities.MerchantCredentials {
	public class MerchantCredentials {
		public WorldpayCredentials worldpayCredentials { get; set; }
		public string posProvider { get; set; }
	}

	public class WorldpayCredentials {
		public string accountToken { get; set; }
		public string accountId { get; set; }
		public string acceptorId { get; set; }
		public string terminalId { get; set; }
	}
}
