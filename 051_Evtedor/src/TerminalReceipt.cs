using System.Collections;

namespace Evtedor {
	/// <summary>
	/// What a terminal job hands back: the gateway's and the PIN pad's answer, read from the receipt
	/// map that the terminal builds (two-letter keys as HttpsPipe.CreateReceiptMap names them).
	/// </summary>
	public class TerminalReceipt {
		internal string track2 = "";

		public TerminalReceipt() {
			ErrorCode    = TerminalException.ErrorCodes.NoError;
			ErrorMessage = TerminalException.GetErrorMessage(ErrorCode);
			EmvCompletionData = "";
		}

		public TerminalReceipt(string orderId, string amount, string transactionNo, string ecom, string transType) : this() {
			OrderId       = orderId;
			Amount        = amount;
			TransactionNo = transactionNo;
			Ecom          = ecom;
			TransType     = transType;
		}

		public TerminalException.ErrorCodes ErrorCode { get; set; }
		public string ErrorMessage { get; set; }
		public string OrderId { get; set; }
		public string Amount { get; set; }
		public string TransactionNo { get; set; }
		public string Ecom { get; set; }
		public string TransType { get; set; }
		public string ResponseCode { get; set; }
		public string IsoCode { get; set; }
		public string AuthCode { get; set; }
		public string CardType { get; set; }
		public string AccountType { get; set; }
		public string TransDate { get; set; }
		public string TransTime { get; set; }
		public string RefNum { get; set; }
		public string Pan { get; set; }
		public string PanEntry { get; set; }
		public string LanguageCode { get; set; }
		public string ExceptionCode { get; set; }
		public string TerminalId { get; set; }
		public string StoreId { get; set; }
		public string ApiToken { get; set; }
		public string TipAmount { get; set; }
		public string CashBackAmount { get; set; }
		public string DebitSurchargeAmount { get; set; }
		public string CreditSurchargeAmount { get; set; }
		public string Level2Invoice { get; set; }
		public string Level2TaxAmount { get; set; }
		public string EchoData { get; set; }
		public string SafCount { get; set; }
		public string Completed { get; set; }
		public string Signature { get; set; }
		public string ServiceCode { get; set; }
		public string Aid { get; set; }
		public string AppLabel { get; set; }
		public string AppPreferredName { get; set; }
		public string CardPlan { get; set; }
		public string ARQC { get; set; }
		public string TvrARQC { get; set; }
		public string TCACC { get; set; }
		public string TvrTCACC { get; set; }
		public string CvmIndicator { get; set; }
		public string TSI { get; set; }
		public string CvdResult { get; set; }
		public string AvsResult { get; set; }
		public string EmvCompletionData { get; set; }
		public string MCEmvData1 { get; set; }
		public string MCEmvData2 { get; set; }
		public string MCEmvData3 { get; set; }

		public string Track2 { get { return track2; } }

		public TransCode TransCode {
			get {
				switch (TransType) {
					case "00": return TransCode.Purchase;
					case "01": return TransCode.Preauth;
					case "02": return TransCode.PreauthCompletion;
					case "03": return TransCode.ForcePost;
					case "04": return TransCode.Refund;
					case "11": return TransCode.PurchaseCorrection;
					case "65": return TransCode.BatchClose;
					case "90": return TransCode.Initialization;
					default:   return TransCode.Unknown;
				}
			}
		}

		/// <summary>Takes each key the map holds; keys it lacks leave the value as it was.</summary>
		public void FillFromReceiptMap(IDictionary map) {
			if (map == null) { return; }
			ResponseCode      = Take(map, "RS", ResponseCode);
			IsoCode           = Take(map, "IS", IsoCode);
			OrderId           = Take(map, "OI", OrderId);
			AuthCode          = Take(map, "AC", AuthCode);
			TransactionNo     = Take(map, "TN", TransactionNo);
			CardType          = Take(map, "CT", CardType);
			AccountType       = Take(map, "AT", AccountType);
			TransDate         = Take(map, "TD", TransDate);
			TransTime         = Take(map, "TI", TransTime);
			RefNum            = Take(map, "RN", RefNum);
			Amount            = Take(map, "AM", Amount);
			LanguageCode      = Take(map, "LA", LanguageCode);
			ExceptionCode     = Take(map, "EC", ExceptionCode);
			Pan               = Take(map, "F4", Pan);
			TransType         = Take(map, "TC", TransType);
			PanEntry          = Take(map, "pan_entry", PanEntry);
			ServiceCode       = Take(map, "service_code", ServiceCode);
			Aid               = Take(map, "aid", Aid);
			AppLabel          = Take(map, "app_label", AppLabel);
			AppPreferredName  = Take(map, "app_preferred_name", AppPreferredName);
			CardPlan          = Take(map, "card_plan", CardPlan);
			ARQC              = Take(map, "arqc", ARQC);
			TvrARQC           = Take(map, "tvr_arqc", TvrARQC);
			TCACC             = Take(map, "tc_acc", TCACC);
			TvrTCACC          = Take(map, "tvr_tc_acc", TvrTCACC);
			CvmIndicator      = Take(map, "cvm_indicator", CvmIndicator);
			TSI               = Take(map, "tsi", TSI);
			CashBackAmount    = Take(map, "cashback_amount", CashBackAmount);
			CvdResult         = Take(map, "cvd_result", CvdResult);
			AvsResult         = Take(map, "avs_result", AvsResult);
			EmvCompletionData = Take(map, "EmvCompletionData", EmvCompletionData) ?? "";
			string complete   = Take(map, "Complete", null);
			if (complete != null) { Completed = complete; }
		}

		private static string Take(IDictionary map, string key, string current) {
			return map.Contains(key) ? (string) map[key] : current;
		}
	}
}
