/*
 * Payment-level financial data of an ERA: the transaction handling code, payment amount,
 * credit/debit indicator, and payment method and format codes, each with a description. It also
 * holds payer and provider bank routing and account numbers, payer identifiers, the effective
 * date, the trace number and a split amount. Codes and their descriptions travel as separate
 * strings, and dates stay unparsed strings.
 */
using Newtonsoft.Json;

namespace ERA.Interfaces
{
    public interface IFinancialInfoModel
    {
        [JsonProperty("transactionHandleCode")]
        string TransactionHandleCode { get; set; }

        [JsonProperty("transactionHandleCodeDescription")]
        string TransactionHandleCodeDescription { get; set; }

        /// <summary>
        /// PaymentAmount and SplitPaymentAmount are the only numeric members; every other value
        /// here, including the effective date, is a string.
        /// </summary>
        [JsonProperty("paymentAmount")]
        double PaymentAmount { get; set; }

        [JsonProperty("creditOrDebitIndicator")]
        string CreditOrDebitIndicator { get; set; }

        [JsonProperty("paymentMethodCode")]
        string PaymentMethodCode { get; set; }

        [JsonProperty("paymentMethodDescription")]
        string PaymentMethodDescription { get; set; }

        [JsonProperty("paymentFormatCode")]
        string PaymentFormatCode { get; set; }

        [JsonProperty("paymentFormatCodeDescription")]
        string PaymentFormatCodeDescription { get; set; }

        [JsonProperty("payerBankRoutingNumber")]
        string PayerBankRoutingNumber { get; set; }

        [JsonProperty("payerBankACNumber")]
        string PayerBankACNumber { get; set; }

        [JsonProperty("payerIdentifier")]
        string PayerIdentifier { get; set; }

        [JsonProperty("payerSupplementalCode")]
        string PayerSupplementalCode { get; set; }

        [JsonProperty("providerBankRoutingNumber")]
        string ProviderBankRoutingNumber { get; set; }

        /// <summary>
        /// AccountNumberQualifier sits between the provider routing and account numbers and has no
        /// payer-side counterpart in this contract.
        /// </summary>
        [JsonProperty("accountNumberQualifier")]
        string AccountNumberQualifier { get; set; }

        [JsonProperty("providerBankACNumber")]
        string ProviderBankACNumber { get; set; }

        [JsonProperty("paymentEffectiveDate")]
        string PaymentEffectiveDate { get; set; }

        [JsonProperty("traceNumber")]
        string TraceNumber { get; set; }

        [JsonProperty("splitPaymentAmount")]
        double SplitPaymentAmount { get; set; }
    }
}
