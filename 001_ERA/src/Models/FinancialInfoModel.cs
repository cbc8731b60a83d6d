/*
 * Holds the batch's payment details: handling code, amount, credit or debit indicator, method,
 * format, bank and account identifiers, effective date, trace number and split amount. There is no
 * constructor, so an omitted string stays null and an omitted amount stays 0, unlike models that
 * set empty defaults.
 */
using Newtonsoft.Json;

using ERA.Interfaces;

namespace ERA.Models
{
	public class FinancialInfoModel : IFinancialInfoModel
    {
		[JsonProperty("transactionHandleCode")]
		public string TransactionHandleCode { get; set; }
		
		[JsonProperty("transactionHandleCodeDescription")]
		public string TransactionHandleCodeDescription { get; set; }
		
		[JsonProperty("paymentAmount")]
		public double PaymentAmount { get; set; }
		
		[JsonProperty("creditOrDebitIndicator")]
		public string CreditOrDebitIndicator { get; set; }
		
		[JsonProperty("paymentMethodCode")]
		public string PaymentMethodCode { get; set; }
		
		[JsonProperty("paymentMethodDescription")]
		public string PaymentMethodDescription { get; set; }
		
		[JsonProperty("paymentFormatCode")]
		public string PaymentFormatCode { get; set; }
		
		[JsonProperty("paymentFormatCodeDescription")]
		public string PaymentFormatCodeDescription { get; set; }
		
		[JsonProperty("payerBankRoutingNumber")]
		public string PayerBankRoutingNumber { get; set; }
		
		[JsonProperty("payerBankACNumber")]
		public string PayerBankACNumber { get; set; }
		
		[JsonProperty("payerIdentifier")]
		public string PayerIdentifier { get; set; }
		
		[JsonProperty("payerSupplementalCode")]
		public string PayerSupplementalCode { get; set; }
		
		[JsonProperty("providerBankRoutingNumber")]
		public string ProviderBankRoutingNumber { get; set; }
		
		[JsonProperty("accountNumberQualifier")]
		public string AccountNumberQualifier { get; set; }
		
		[JsonProperty("providerBankACNumber")]
		public string ProviderBankACNumber { get; set; }
		
		/// <summary>
		/// The date is kept as the text received; nothing here parses it or checks its format.
		/// </summary>
		[JsonProperty("paymentEffectiveDate")]
		public string PaymentEffectiveDate { get; set; }
		
		[JsonProperty("traceNumber")]
		public string TraceNumber { get; set; }
		
		[JsonProperty("splitPaymentAmount")]
		public double SplitPaymentAmount { get; set; }
	}
}
