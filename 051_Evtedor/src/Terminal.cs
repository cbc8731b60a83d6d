/*
 * Drives a card-reading PIN pad through a Sped device object, relays its SPDH messages to the
 * payment host through HttpsPipe, and returns each result as a TerminalReceipt. Public entry
 * points only construct a background object with this terminal and their arguments, and the
 * internal Do* methods with matching parameters do the work. A Do* method arms the one-shot
 * callbacks, sends an FS-separated command to the device, runs SendToHost's device-to-host relay
 * loop, builds a receipt map, fills the receipt from it, and then fires the receipt callback and
 * the ready callback. Per-transaction state lives in instance fields (the fid_* captures, the req*
 * snapshots, isEmv, isReversal, last4) and is reset when an operation starts, so operations on one
 * Terminal must not overlap. Initialize must run first to attach the device; until then the Do*
 * methods fail with NoSped.
 */
using System;
using System.Text;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace Evtedor {
	/// <summary>
	/// Most events come in two forms. The sender/args delegate is raised inside this class, and the
	/// bare delegate next to it is the one OnSpedPowerUpEventForCOM and OnSpedDisplayEventForCOM
	/// forward to, carrying only the payload.
	/// </summary>
	public delegate void SpedDisplayEventHandler(object sender, SpedDisplayEventArgs args);
	public delegate void SpedDisplayHandler(string str);
	public delegate void SpedPowerUpEventHandler(object sender, EventArgs args);
	public delegate void SpedPowerUpHandler();
	public delegate void ReceiptReadyHandler(TerminalReceipt termReceipt);
	public delegate void TerminalReadyEventHandler(object sender, EventArgs args);
	public delegate void TerminalReadyHandler();

	/// <summary>
	/// The attribute lets COM clients sink the events listed by the named interface. Those clients
	/// receive the bare-delegate events, which is why each sender/args event has a forwarder.
	/// </summary>
	[ComSourceInterfaces("Evtedor.ITerminalEvents")]
	public class Terminal : ITerminal {
		public event SpedDisplayEventHandler SpedDisplayEvent;
		public event SpedDisplayHandler      SpedDisplay;
		public event SpedPowerUpEventHandler SpedPowerUpEvent;
		public event SpedPowerUpHandler      SpedPowerUp;
		public event ReceiptReadyHandler     ReceiptReady;
		
		/// <summary>
		/// Private event that is handed to the Sped constructor and wired to Terminal_ReadyEvent in
		/// init, so a ready signal from the device ends in callTerminalReadyCallback.
		/// </summary>
		private event TerminalReadyEventHandler TerminalReadyEvent;
		public event TerminalReadyHandler       TerminalReady;
		/// <summary>
		/// One-shot copy of TerminalReady, armed before an operation and cleared by
		/// callTerminalReadyCallback, so a subscriber is told at most once per arming.
		/// </summary>
		public event TerminalReadyHandler       currentTerminalReady;


		/// <summary>
		/// ASCII file-separator character that joins the fields of every device command and splits
		/// every device response.
		/// </summary>
		private const char                 FS = (char) 0x1C;

		private    string                  host                     = "esqa.gateway.example";
		private    string                  spedCommPort             = "COM1:";
		private    int                     commandTimeout           = 15;
		internal   Language                termLang                 = Language.English;
		/// <summary>
		/// Held in seconds and multiplied by 1000 when passed to Sped, so the default 3 reaches the
		/// device object as 3000.
		/// </summary>
		private    int                     promptTimeout            = 3;
	
		internal   Sped					   sped;
		/// <summary>
		/// Placed as fid d on every outgoing SPDH message in SendToHost, and replaced by fid d of
		/// each host reply that carries one. GetInitializationCmd also sends it.
		/// </summary>
		private    string                  merchant_id              = "0030100000001";
		/// <summary>
		/// Persistent ready callback. currentTrCallback is the per-operation arming flag for it.
		/// </summary>
		internal   TerminalReadyHandler    trCallback;
		internal   TerminalReadyHandler    currentTrCallback;

		private    string                  store_id;
		private    string                  api_token;
		private    string				   terminal_id;
		private    bool						tip;
		private    TipType					tipType							= TipType.Choice;
		/// <summary>
		/// Entry-mode marker copied into receipt maps as pan_entry. It is set from manual entry,
		/// from the stored lookup in GetEmvCompletionData, or to "C" when the device reports chip
		/// data.
		/// </summary>
		private    string					panEntry						= "";
		private    string					firstTipPercent;
		private    string					secondTipPercent;
		private    string					thirdTipPercent;
		private    bool						saf;
		private    int						maxSwipes;

		/// <summary>
		/// The fid_* fields keep the first non-empty value of SPDH fids h, U, q, D and e seen in
		/// SendToHost during one transaction. DoTransaction clears them, and they feed the fallback
		/// receipt when the device or host fails.
		/// </summary>
		internal   string					fid_h							= "";
		internal   string					fid_U							= "";
		internal   string					fid_q							= "";
		internal   string					fid_D							= "";
		internal   string					fid_e							= "";
		/// <summary>
		/// Host values saved by SendToHost for each relay pass, so FillReceiptMapFromEmvFields can
		/// fill gaps in a final device response.
		/// </summary>
		private    string					b24ResCode						= "";
		private    string					b24ISOCode						= "";
		private    string					resTxnNumber					= "";
		private    string					resReceiptId					= "";
		private    string					resCardType						= "";
		/// <summary>
		/// The req* values snapshot the request amounts once the device answers, so
		/// FillReceiptMapFromEmvFields can echo them. callReceiptCallback restores these defaults
		/// after a receipt is delivered.
		/// </summary>
		internal   string					reqTipAmount					= "0.00";
		internal   string					reqTransType					= "";
		internal   string					reqDebitSurchargeAmount			= "0.00";
		internal   string					reqCreditSurchargeAmount		= "0.00";
		internal   string					reqCashBackAmount				= "0.00";
		internal   string					reqCustomerIdNumber				= "";
		internal   string					reqTaxAmount					= "0.00";

		/// <summary>
		/// Three-digit device statuses that make SendToHost answer "98" and flag the next host
		/// request with is_retry. The static constructor fills the list once per process.
		/// </summary>
		private	   static ArrayList         retryCodes           = new ArrayList();

		private    TSSpedRequestHandler	 tsSpedRequest;

		static private string[] legacyEcomsArray =
			new string[] { "00",
						   "27" };

		/// <summary>
		/// ecom values found in this list are blanked at the start of DoTransaction, so "00" and
		/// "27" never reach the device command.
		/// </summary>
		static private List<string> legacyEcoms =
			new List<string>(legacyEcomsArray);

		private SignatureCaptureFileFormat signatureCaptureFileFormat;
		internal  ReceiptReadyHandler      currentReceiptCallback;
		internal  bool						isEmv							= false;
		internal  bool						isReversal						= false;
		internal  bool						isChipReversal					= false;
		/// <summary>
		/// Set by SendToHost when a host exchange fails: reset to null on each failure, then set to
		/// the TerminalException involved, if there is one.
		/// </summary>
		internal  TerminalException			syncTerminalException;
		/// <summary>
		/// Created by InitPublicKeyData when the device returns key data. While it is set, keyed
		/// and rebuilt track2 values are encrypted, and last4 is taken before encryption because an
		/// encrypted value cannot be masked.
		/// </summary>
		private RsaEncryptor				rsaEncryptor;
		/// <summary>
		/// Once set, GetMaskedPan returns this value whatever its input. DoTransaction resets it to
		/// null for each new transaction.
		/// </summary>
		private string						last4;

		static Terminal() {
			retryCodes.Add("050");
			retryCodes.Add("205");
			retryCodes.Add("304");
			retryCodes.Add("305");
			retryCodes.Add("309");
			retryCodes.Add("310");
			retryCodes.Add("402");
		}

		public Terminal() {
			init();
		}

		public Terminal(Language termLang, TerminalReadyHandler trCallback) {
			this.termLang   = termLang;
			this.trCallback = trCallback;
			init();
		}

		/// <summary>
		/// Shared by both constructors. Because it always subscribes handlers, SpedPowerUpEvent and
		/// SpedDisplayEvent are never null when raised directly elsewhere in the class.
		/// </summary>
		private void init() {
			SpedPowerUpEvent += new SpedPowerUpEventHandler(OnSpedPowerUpEventForCOM);
			SpedDisplayEvent += new SpedDisplayEventHandler(Terminal_SpedDisplayEvent);
			SpedDisplayEvent += new SpedDisplayEventHandler(OnSpedDisplayEventForCOM);
			TerminalReadyEvent += new TerminalReadyEventHandler(Terminal_ReadyEvent);
			giftBinRanges = new BinRanges(this);
		}

		private string TerminalId {
			get {
				// Lazy fetch: a null or blank id is read from the device serial number and stored,
				// but only while a device is attached; with no device the stored value, possibly
				// null, is returned.
				terminal_id = ((terminal_id == null) || (terminal_id.Trim() == "")) && (sped != null) ? sped.RetrieveSerialNumber() : terminal_id;
				return terminal_id;
			}
		}
		/// <summary>
		/// Exposes the raw field with no device lookup. ConnectPinpad fills it from the device
		/// serial number when it is blank, and setting it overrides what TerminalId would fetch.
		/// </summary>
		public string EcrId {
			get {
				return terminal_id;
			}
			set {
				terminal_id = value;
			}
		}

		private void Terminal_ReadyEvent(object o, EventArgs e) {
			callTerminalReadyCallback();
		}


		private void OnSpedPowerUpEventForCOM(object sender, EventArgs e) {
			if (SpedPowerUp != null) {
				SpedPowerUp();
			}
		}

		private void OnSpedDisplayEventForCOM(object sender, SpedDisplayEventArgs e) {
			if (SpedDisplay != null) {
				SpedDisplay(e.Display);
			}
		}

		private static void Terminal_SpedDisplayEvent(object o, SpedDisplayEventArgs e) {}

		public TerminalReadyHandler TerminalReadyCallback {
		// Set from SAF when creating new Terminal object internally.
			get {
				return trCallback;
			}
			set {
				trCallback = value;
			}
		}

		/// <summary>
		/// Trims spaces, tabs, line breaks and colons from both ends, so " COM1: " becomes "COM1".
		/// The field initializer bypasses this setter, so the default keeps its colon.
		/// </summary>
		public string SpedCommPort {
			get {
				return spedCommPort;
			}
			set {
				spedCommPort = value.Trim(" \t\r\n:".ToCharArray());
			}
		}
		public string Host {
			get {
				return host;
			}
			set {
				host = value;
			}
		}
		public string StoreId {
			get {
				return store_id; 
			}
			set {
				store_id = value;
			}
		}
		public string ApiToken {
			get {
				return api_token; 
			}
			set {
				api_token = value;
			}
		}
		public Language TerminalLanguage {
			get {
				return termLang;
			}
			set {
				// With no device attached the language is only stored, and no callbacks fire.
				if (sped == null) {
						termLang = value;
					return;
				}
				try {
					SpedPowerUpEvent(this, EventArgs.Empty);
					termLang = value;
				} finally {
					currentTrCallback = trCallback;
					currentTerminalReady = TerminalReady;
					callTerminalReadyCallback();
				}
			}
		}
		public int CommandTimeout {
			get {
				return commandTimeout;
			}
			set {
				commandTimeout = value;
			}
		}
		public int PromptTimeout {
			get {
				return promptTimeout;
			}
			set {
				promptTimeout = value;
			}
		}
		public bool Tip {
			get {
				return tip;
			}
			set {
				// With no device the flag is only stored, and is applied to the device by
				// ConnectPinpad later.
				if (sped == null) {
					tip = value;
					return;
				}
				try {
					try {
						SpedPowerUpEvent(this, EventArgs.Empty);
						EnableOrDisableTip(value);
						tip = value;
					}
					catch (Exception) {} // do nothing; if POSPAD is new enough, set new value, otherwise ignore
				} finally {
					currentTrCallback = trCallback;
					currentTerminalReady = TerminalReady;
					callTerminalReadyCallback();
				}
			}
		}

		public bool Saf {
			get {
				return saf;
			}
			set {
				// Unlike Tip, a device rejection propagates to the caller after the ready callback
				// fires, and saf keeps its old value.
				if (sped == null) {
					saf = value;
					return;
				}
				try {
					SpedPowerUpEvent(this, EventArgs.Empty);
					EnableOrDisableSaf(value);
					saf = value;
				} finally {
					currentTrCallback = trCallback;
					currentTerminalReady = TerminalReady;
					callTerminalReadyCallback();
				}
			}
		}

		public TipType TipType {
			get {
				return tipType;
			}
			set {
				tipType = value;
			}
		}
		public string FirstTipPercent {
			get {
				return firstTipPercent;
			}
			set {
				firstTipPercent = value;
			}
		}
		public string SecondTipPercent {
			get {
				return secondTipPercent;
			}
			set {
				secondTipPercent = value;
			}
		}
		public string ThirdTipPercent {
			get {
				return thirdTipPercent;
			}
			set {
				thirdTipPercent = value;
			}
		}
		public int MaxSwipes {
			get {
				return maxSwipes;
			}
			set {
				// Negative values are clamped, so -3 is stored as 0.
				maxSwipes = value < 0 ? 0 : value;
			}
		}

		//===================================================================================================
		// Needed by SAF to pass the registered callback to the internal SPED request. Nobody must use this
		// property for registration.
		public TSSpedRequestHandler TSSpedRequest {
			get{ return tsSpedRequest; }
			set{ tsSpedRequest		   = value;}
		}
		
		//===================================================================================================

		public void Initialize() {
			// Must be called before any transaction, because it is the only public path that
			// attaches the device and loads the encryption key.
			ConnectPinpad(spedCommPort);
		}

		public void Cancel() {
			if (sped != null) { sped.Cancel(); }
		}

		public string SpedRetrieveSerialNumber() {
			// An unattached terminal yields an empty string instead of an exception.
			if (sped == null) { return ""; }
			return sped.RetrieveSerialNumber();
		}

		public void SpedAttachNewInstance(string comport) {
			// The old device is closed first, so only one Sped holds the port. The two event
			// delegates are passed as their current values, so handlers added to those events
			// afterwards are not seen by this Sped.
			DisconnectPinpad();
			sped=new Sped(this,comport,TerminalReadyEvent,SpedDisplayEvent,promptTimeout*1000,new PinpadLogHandler(pinpad_log_Func));
		}

        private static bool isRetryCode(string code) {
            return retryCodes.Contains(code);
        }

        // Here we never know whether it is V or I.
		private bool isIngenicoDevice() {
			// Picks between two field layouts in GetEmvCompletionData and
			// FillReceiptMapFromEmvFields: any serial number not starting with "28" counts as
			// isIngenicoDevice.
			return !TerminalId.StartsWith("28");
		}
			
		private void ConnectPinpad(string comport) {
			// Order matters. The device must be attached before the echo, option and tip commands,
			// and before TerminalId can read the serial number. A rejected "87" option throws out
			// of this method before the ready callback fires.
			SpedPowerUpEvent(this,EventArgs.Empty);
			SpedAttachNewInstance(comport);
			TurnEchoDisplayOff();
			EnableML();
			EnableEmvPreauth();
			EnableOrDisableTip(tip);
			if ( (EcrId == null) || (EcrId.Trim() == "") ) {
				EcrId=TerminalId;
			}
			// Loads the device's public key so later keyed card numbers are encrypted.
			InitPublicKeyData();
			currentTrCallback = trCallback;
			currentTerminalReady = TerminalReady;
			callTerminalReadyCallback();
		}

		internal void pinpad_log_Func(string str) {
		}

		private void DisconnectPinpad() {
			if (sped != null) {
				sped.Close();
				sped = null;
			}
		}

		public void Close() {
			DisconnectPinpad();
		}
			
		/// <summary>
		/// The single letters M, C and D pass through unchanged as markers, and anything else is
		/// built into a keyed track2 of "M", the number, "=", the expiry as YYMM, and "?". For
		/// example, expiry "1225" becomes "2512". Numbers must be 13 to 19 characters long and
		/// expiry exactly 4.
		/// </summary>
		private string GetManualTrack2(string cc_num, string cc_exp) {
			if (cc_num != null && cc_num.ToUpper() == "M") { return "M"; }
			if (cc_num != null && cc_num.ToUpper() == "C") { return "C"; }
			if (cc_num != null && cc_num.ToUpper() == "D") { return "D"; }

			if (!System.Text.RegularExpressions.Regex.IsMatch(cc_num, "[0,9]*") || cc_num.Length>19 || cc_num.Length<13) {
				throw new Exception("Bad credit card number: '" + cc_num + "'");
			}
			if (!System.Text.RegularExpressions.Regex.IsMatch(cc_exp, "[0,9]*") || cc_exp.Length!=4) {
				throw new Exception("Bad expiry date: '" + cc_exp + "'");
			}
			string track2 = "M" + cc_num + "=" + cc_exp.Substring(2,2) + cc_exp.Substring(0,2) + "?";
			if (rsaEncryptor != null) {
				// last4 is captured from the plain value because GetMaskedPan cannot read the
				// encrypted one.
				last4 = GetMaskedPan(track2);
				track2 = rsaEncryptor.Track2Encrypt(track2);
			}
			return track2;
		}
			
		/// <summary>
		/// Converts a dollar string to a cents string. For example, "0012.50" is trimmed to
		/// "12.50", loses its dot to give "1250", and parses to "1250", while "0.05" becomes ".05",
		/// then "05", then "5". Null or blank input is returned unchanged.
		/// </summary>
		private static string ToCentAmount(string amount) {
			string retval = null;
			if (amount == null || amount.Trim()=="") { return amount; }
			try {
				amount = (amount.Trim()).TrimStart('0');
				if (!System.Text.RegularExpressions.Regex.IsMatch(amount, "[0-9]*\\.[0-9]{2,2}")) {
					throw new Exception("Bad amount format!");
				}
				retval = amount.Replace(".","");
				amount = amount.TrimStart('0');
				// Nine digits without the dot is the limit, so "9999999.99" passes and
				// "10000000.00" fails.
				if (retval.Length>9) {
					throw new Exception("Amount too big!");
				}
				retval = (ulong.Parse(retval)).ToString();
			}
			catch (Exception e) { throw new CancelException(e.Message); }
			return retval;
		}
			
		public void BatchClose() {
			BatchClose(null);
		}

		public void BatchClose(ReceiptReadyHandler receiptCallback) {
			// Batch close travels as transaction code "65", with every card and amount slot null.
			new TransactionBackground(this,null,null,null,null,null,null,TransactionType.Unknown,"65",null,
				null,null,null,null,null,null,null,null,null,null,null,null,
				receiptCallback);
		}

		/// <summary>
		/// Sends the batch-close command, relays the device's SPDH through SendToHost, and reports
		/// the outcome through the receipt callback and then the ready callback.
		/// </summary>
		internal TerminalReceipt DoBatchClose(ReceiptReadyHandler receiptCallback) {
			isEmv = false;
			currentReceiptCallback = receiptCallback;
			currentTrCallback      = trCallback;
			currentTerminalReady   = TerminalReady;
			IDictionary receiptMap = Receipt.GenReceiptMap();
			TerminalReceipt termReceipt = new TerminalReceipt();
			termReceipt.TransType = "65";

			try {
				if (sped == null) {
					throw new TerminalException(TerminalException.ErrorCodes.NoSped);
				}
				string cmd = GetBatchCloseCmd();
				string spedResponse = sped.Request(cmd);
				receiptMap = SendToHost("65", new CardPresent(spedResponse));		
				termReceipt.FillFromReceiptMap(receiptMap);
				termReceipt.TerminalId = TerminalId;
			}
			catch (Exception e) {
				if (e is CancelException) {
					termReceipt.ErrorCode    = TerminalException.ErrorCodes.Cancelled;
					termReceipt.ErrorMessage = TerminalException.GetErrorMessage(TerminalException.ErrorCodes.Cancelled);
				} else if (e is SpedNotConnectedException) {
					termReceipt.ErrorCode    = TerminalException.ErrorCodes.NoSped;
					termReceipt.ErrorMessage = TerminalException.GetErrorMessage(termReceipt.ErrorCode);
					// A disconnected device returns early: the receipt callback fires but the
					// ready callback does not.
					callReceiptCallback(termReceipt);
					return termReceipt;
				} else if (e is TerminalException) {
					termReceipt.ErrorCode    = ((TerminalException) e).ErrorCode;
					termReceipt.ErrorMessage = ((TerminalException) e).ErrorMessage;
				} else {
					termReceipt.ErrorCode    = TerminalException.ErrorCodes.UnknownError;
					termReceipt.ErrorMessage = e.Message;
				}
			}
			callReceiptCallback(termReceipt);
			callTerminalReadyCallback();
			return termReceipt;
		}
			
		/// <summary>
		/// Every Purchase overload sends code "00" and fills only the slots it has. The positional
		/// order matches DoTransaction's parameter list, so a shifted null moves a value into
		/// another field.
		/// </summary>
		public void Purchase(string order_id, string amount, string cc_num, string cc_exp,
			string track2, string cust_id, string ecom, string card_type) {

			new TransactionBackground(this,order_id,null,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"00",cust_id,ecom,card_type,null,null,null,null,
				null,null,null,null,null,null,null);
		}

		public void Purchase(string order_id, string amount, string cc_num, string cc_exp,
			string track2, string cust_id, string ecom, string card_type, ReceiptReadyHandler receiptCallback) {
			new TransactionBackground(this,order_id,null,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"00",cust_id,ecom,card_type,null,null,null,null,
				null,null,null,null,null,null,receiptCallback);
		}

		public void Purchase(string order_id, string amount, string cc_num, string cc_exp,
			string track2, string cust_id, string ecom, string card_type, string avsAddress, string avsZipCode) {

			new TransactionBackground(this,order_id,null,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"00",cust_id,ecom,card_type,null,null,null,null,
				null,null,avsAddress,avsZipCode,null,null,null);
		}

		public void Purchase(string order_id, string amount, string cc_num, string cc_exp,
			string track2, string cust_id, string ecom, string card_type, string avsAddress, string avsZipCode,
			ReceiptReadyHandler receiptCallback) {
			new TransactionBackground(this,order_id,null,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"00",cust_id,ecom,card_type,null,null,null,null,
				null,null,avsAddress,avsZipCode,null,null,receiptCallback);
		}

		public void Purchase(string order_id, string amount, string cc_num, string cc_exp,
			string track2, string cust_id, string ecom, string card_type, string avsAddress, string avsZipCode,
			string level2Invoice, string level2TaxAmount) {

			new TransactionBackground(this,order_id,null,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"00",cust_id,ecom,card_type,null,null,null,null,
				null,null,avsAddress,avsZipCode,level2Invoice,level2TaxAmount,null);
		}

		public void Purchase(string order_id, string amount, string cc_num, string cc_exp,
			string track2, string cust_id, string ecom, string card_type, string avsAddress, string avsZipCode,
			string level2Invoice, string level2TaxAmount, ReceiptReadyHandler receiptCallback) {
			new TransactionBackground(this,order_id,null,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"00",cust_id,ecom,card_type,null,null,null,null,
				null,null,avsAddress,avsZipCode,level2Invoice,level2TaxAmount,receiptCallback);
		}

		/// <summary>
		/// ForcePost sends code "03" with the caller's auth code. echoData and safMode only matter
		/// when Saf is on, where they select DoTransaction's SAF command layout.
		/// </summary>
		public void ForcePost(string order_id, string amount, string cc_num, string cc_exp,
			string track2, string auth_code, string ecom, string card_type) {

			new TransactionBackground(this,order_id,null,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"03",null,
				ecom,card_type,auth_code,null,null,null,
				null,null,null,null,null,null,null);
		}

		public void ForcePost(string order_id, string amount, string cc_num, string cc_exp,
			string track2, string auth_code, string ecom, string card_type, ReceiptReadyHandler receiptCallback) {

			new TransactionBackground(this,order_id,null,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"03",null,
				ecom,card_type,auth_code,null,null,null,
				null,null,null,null,null,null,receiptCallback);
		}

		public void ForcePost(string order_id, string amount, string cc_num, string cc_exp,
			string track2, string auth_code, string ecom, string card_type, string echoData, string safMode) {

			new TransactionBackground(this,order_id,null,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"03",null,
				ecom,card_type,auth_code,echoData,safMode,null,
				null,null,null,null,null,null,null);
		}

		public void ForcePost(string order_id, string amount, string cc_num, string cc_exp,
			string track2, string auth_code, string ecom, string card_type, string echoData, string safMode,
			ReceiptReadyHandler receiptCallback) {

			new TransactionBackground(this,order_id,null,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"03",null,
				ecom,card_type,auth_code,echoData,safMode,null,
				null,null,null,null,null,null,receiptCallback);
		}

		/// <summary>
		/// Cash-back purchases carry no card data, so the device itself reads the card. Overloads
		/// with debitAmount put it in the debit surcharge slot, and those with cc_num pass it as
		/// the card number.
		/// </summary>
		public void CashBackPurchase(string order_id, string amount, string cashBackAmount, string cust_id) {

			new TransactionBackground(this,order_id,null,amount,null,null,null,TransactionType.Unknown,"00",cust_id,null,
				null,null,null,null,cashBackAmount,null,null,
				null,null,null,null,null);
		}

		public void CashBackPurchase(string order_id, string amount, string cashBackAmount, string cust_id,
			ReceiptReadyHandler receiptCallback) {

			new TransactionBackground(this,order_id,null,amount,null,null,null,TransactionType.Unknown,"00",cust_id,null,
				null,null,null,null,cashBackAmount,null,null,
				null,null,null,null,receiptCallback);
		}

		public void CashBackPurchase(string order_id, string amount, string cashBackAmount, string debitAmount, string cust_id) {

			new TransactionBackground(this,order_id,null,amount,null,null,null,TransactionType.Unknown,"00",cust_id,null,
				null,null,null,null,cashBackAmount,debitAmount,null,
				null,null,null,null,null);
		}

		public void CashBackPurchase(string order_id, string amount, string cashBackAmount, string debitAmount, string cust_id,
			ReceiptReadyHandler receiptCallback) {

			new TransactionBackground(this,order_id,null,amount,null,null,null,TransactionType.Unknown,"00",cust_id,null,
				null,null,null,null,cashBackAmount,debitAmount,null,
				null,null,null,null,receiptCallback);
		}

		public void CashBackPurchase(string order_id, string amount, string cashBackAmount, string debitAmount, string cust_id,
				string cc_num) {

			new TransactionBackground(this,order_id,null,amount,cc_num,null,null,TransactionType.Unknown,"00",cust_id,null,
				null,null,null,null,cashBackAmount,debitAmount,null,
				null,null,null,null,null);
		}

		public void CashBackPurchase(string order_id, string amount, string cashBackAmount, string debitAmount, string cust_id,
				string cc_num, ReceiptReadyHandler receiptCallback) {

			new TransactionBackground(this,order_id,null,amount,cc_num,null,null,TransactionType.Unknown,"00",cust_id,null,
				null,null,null,null,cashBackAmount,debitAmount,null,
				null,null,null,null,receiptCallback);
		}

		public void SurchargePurchase(string order_id, string amount, string debitAmount, string creditAmount, string cust_id) {

			new TransactionBackground(this,order_id,null,amount,null,null,null,TransactionType.Unknown,"00",cust_id,null,
				null,null,null,null,null,debitAmount,creditAmount,
				null,null,null,null,null);
		}

		public void SurchargePurchase(string order_id, string amount, string debitAmount, string creditAmount, string cust_id,
			ReceiptReadyHandler receiptCallback) {

			new TransactionBackground(this,order_id,null,amount,null,null,null,TransactionType.Unknown,"00",cust_id,null,
				null,null,null,null,null,debitAmount,creditAmount,
				null,null,null,null,receiptCallback);
		}

		/// <summary>
		/// tenderType travels in the card-number slot, so GetManualTrack2 passes a single M, C or D
		/// through as a marker; other values are treated as a card number.
		/// </summary>
		public void SurchargePurchase(string order_id, string amount, string debitAmount, string creditAmount, string cust_id,
				string tenderType) {

			new TransactionBackground(this,order_id,null,amount,tenderType,null,null,TransactionType.Unknown,"00",cust_id,null,
				null,null,null,null,null,debitAmount,creditAmount,
				null,null,null,null,null);
		}

		public void SurchargePurchase(string order_id, string amount, string debitAmount, string creditAmount, string cust_id,
				string tenderType, ReceiptReadyHandler receiptCallback) {

			new TransactionBackground(this,order_id,null,amount,tenderType,null,null,TransactionType.Unknown,"00",cust_id,null,
				null,null,null,null,null,debitAmount,creditAmount,
				null,null,null,null,receiptCallback);
		}

		/// <summary>
		/// An independent refund sends code "04" without a transaction number, unlike Refund, which
		/// references a prior transaction.
		/// </summary>
		public void IndRefund(string order_id, string amount, string cc_num, string cc_exp,
			string track2, string cust_id, string ecom, string card_type) {

			new TransactionBackground(this,order_id,null,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"04",cust_id,
				ecom,card_type,null,null,null,null,
				null,null,null,null,null,null,null);
		}

		public void IndRefund(string order_id, string amount, string cc_num, string cc_exp,
			string track2, string cust_id, string ecom, string card_type, ReceiptReadyHandler receiptCallback) {

			new TransactionBackground(this,order_id,null,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"04",cust_id,
				ecom,card_type,null,null,null,null,
				null,null,null,null,null,null,receiptCallback);
		}

		/// <summary>
		/// Preauth sends code "01". SendToHost keeps the device's "011" completion data for it, and
		/// EndTransaction posts EMV data for preauth receipts.
		/// </summary>
		public void CreditPreauth(string order_id, string amount, string cc_num, string cc_exp,
			string track2, string cust_id, string ecom, string card_type) {

			new TransactionBackground(this,order_id,null,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"01",cust_id,
				ecom,card_type,null,null,null,null,
				null,null,null,null,null,null,null);
		}

		public void CreditPreauth(string order_id, string amount, string cc_num, string cc_exp,
			string track2, string cust_id, string ecom, string card_type, ReceiptReadyHandler receiptCallback) {

			new TransactionBackground(this,order_id,null,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"01",cust_id,
				ecom,card_type,null,null,null,null,
				null,null,null,null,null,null,receiptCallback);
		}

		public void CreditPreauth(string order_id, string amount, string cc_num, string cc_exp,
			string track2, string cust_id, string ecom, string card_type, string avsAddress, string avsZipCode) {

			new TransactionBackground(this,order_id,null,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"01",cust_id,
				ecom,card_type,null,null,null,null,
				null,null,avsAddress,avsZipCode,null,null,null);
		}

		public void CreditPreauth(string order_id, string amount, string cc_num, string cc_exp,
				string track2, string cust_id, string ecom, string card_type, string avsAddress, string avsZipCode,
				ReceiptReadyHandler receiptCallback) {

			new TransactionBackground(this,order_id,null,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"01",cust_id,
				ecom,card_type,null,null,null,null,
				null,null,avsAddress,avsZipCode,null,null,receiptCallback);
		}

		public void CreditPreauth(string order_id, string amount, string cc_num, string cc_exp,
				string track2, string cust_id, string ecom, string card_type, string avsAddress, string avsZipCode,
				string level2Invoice, string level2TaxAmount) {

			new TransactionBackground(this,order_id,null,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"01",cust_id,
				ecom,card_type,null,null,null,null,
				null,null,avsAddress,avsZipCode,level2Invoice,level2TaxAmount,null);
		}

		public void CreditPreauth(string order_id, string amount, string cc_num, string cc_exp,
				string track2, string cust_id, string ecom, string card_type, string avsAddress, string avsZipCode,
				string level2Invoice, string level2TaxAmount, ReceiptReadyHandler receiptCallback) {

			new TransactionBackground(this,order_id,null,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"01",cust_id,
				ecom,card_type,null,null,null,null,
				null,null,avsAddress,avsZipCode,level2Invoice,level2TaxAmount,receiptCallback);
		}

		/// <summary>
		/// Completion sends code "02", which makes DoTransaction look up the data stored for the
		/// order and transaction number and rebuild the track from it when needed.
		/// </summary>
		public void CreditPreauthCompletion(string order_id, string txn_no, string amount, string cc_num, string cc_exp,
				string track2, string ecom, string card_type) {

			new TransactionBackground(this,order_id,txn_no,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"02",null,
				ecom,card_type,null,null,null,null,
				null,null,null,null,null,null,null);
		}

		public void CreditPreauthCompletion(string order_id, string txn_no, string amount, string cc_num, string cc_exp,
				string track2, string ecom, string card_type, ReceiptReadyHandler receiptCallback) {

			new TransactionBackground(this,order_id,txn_no,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"02",null,
				ecom,card_type,null,null,null,null,
				null,null,null,null,null,null,receiptCallback);
		}

		public void CreditPreauthCompletion(string order_id, string txn_no, string amount, string cc_num, string cc_exp,
				string track2, string ecom, string card_type, string level2Invoice, string level2TaxAmount) {

			new TransactionBackground(this,order_id,txn_no,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"02",null,
				ecom,card_type,null,null,null,null,
				null,null,null,null,level2Invoice,level2TaxAmount,null);
		}

		public void CreditPreauthCompletion(string order_id, string txn_no, string amount, string cc_num, string cc_exp,
				string track2, string ecom, string card_type, string level2Invoice, string level2TaxAmount,
				ReceiptReadyHandler receiptCallback) {

			new TransactionBackground(this,order_id,txn_no,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"02",null,
				ecom,card_type,null,null,null,null,
				null,null,null,null,level2Invoice,level2TaxAmount,receiptCallback);
		}

		/// <summary>
		/// Correction sends code "11". DoTransaction fills its authorization field with a fixed
		/// eight-A value.
		/// </summary>
		public void PurchaseCorrection(string order_id, string txn_no, string amount, string cc_num, string cc_exp,
				string track2, string ecom, string card_type) {

			new TransactionBackground(this,order_id,txn_no,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"11",null,
				ecom,card_type,null,null,null,null,
				null,null,null,null,null,null,null);
		}

		public void PurchaseCorrection(string order_id, string txn_no, string amount, string cc_num, string cc_exp,
				string track2, string ecom, string card_type, ReceiptReadyHandler receiptCallback) {

			new TransactionBackground(this,order_id,txn_no,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"11",null,
				ecom,card_type,null,null,null,null,
				null,null,null,null,null,null,receiptCallback);
		}

		public void Refund(string order_id, string txn_no, string amount, string cc_num, string cc_exp,
				string track2, string ecom, string card_type) {

			new TransactionBackground(this,order_id,txn_no,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"04",null,
				ecom,card_type,null,null,null,null,
				null,null,null,null,null,null,null);
		}

		public void Refund(string order_id, string txn_no, string amount, string cc_num, string cc_exp,
				string track2, string ecom, string card_type, ReceiptReadyHandler receiptCallback) {

			new TransactionBackground(this,order_id,txn_no,amount,cc_num,cc_exp,track2,TransactionType.Unknown,"04",null,
				ecom,card_type,null,null,null,null,
				null,null,null,null,null,null,receiptCallback);
		}
			
		/// <summary>
		/// Core path for all card transactions and for SAF code "76". It builds the device command,
		/// gets the card through the device, relays it to the host, and maps every outcome,
		/// including failures, onto one TerminalReceipt before EndTransaction.
		/// </summary>
		internal TerminalReceipt DoTransaction(string order_id, string txnNo, string amount, string cc_num, string cc_exp,
			string track_data, TransactionType txnType, string tcode, string cust_id, string ecom, string card_type,
			string authCode, string echoData, string safMode,
			string cashBackAmount, string debitSurchargeAmount, string creditSurchargeAmount,
			string avsAddress, string avsZipCode,
			string customerIdNumber, string taxAmount,
			ReceiptReadyHandler receiptCallback) {

			if (ecom != null && legacyEcoms.Contains(ecom.Trim())) {
				ecom = "";
			}
				
			// Clears per-transaction state. Without this reset, fid values, last4 and the EMV or
			// reversal flags from the previous transaction would leak into fallback receipts and
			// masking.
			last4                    = null;
			fid_h								= "";
			fid_U								= "";
			fid_q								= "";
			fid_D								= "";
			fid_e								= "";
			isEmv                    = false;
			isReversal               = false;
			isChipReversal           = false;
			panEntry            = "";
			currentReceiptCallback   = receiptCallback;
			currentTrCallback        = trCallback;
			currentTerminalReady     = TerminalReady;
			if (card_type!=null && card_type.Trim()=="") { card_type = null; }
			IDictionary receiptMap   = Receipt.GenReceiptMap();
			// TC is preset so that even a failure receipt carries the transaction code.
			receiptMap["TC"] = tcode;
			TerminalReceipt termReceipt = new TerminalReceipt(order_id,amount,txnNo,ecom,tcode);
			if (track_data == null) { track_data = ""; }
			string track2 = track_data;
			if (cust_id != null) {
				cust_id = cust_id.Trim();
				if (cust_id=="") { cust_id = null; }
			}
			int errCode = 0;
			try {
				// Manual entry only applies when a card number is given without track data. Marker
				// letters C and D become panEntry directly, and a value starting with M sets
				// panEntry to "M".
				if (cc_num != null && cc_num.Trim() != "") {
					if (track_data == null || track_data.Trim() == "") {
						track2 = GetManualTrack2(cc_num,cc_exp);
						if (!track2.StartsWith("M")) {panEntry = track2;} else {panEntry = "M";}
					}
				}
				string completionData = "";
				try {
					// For a completion the stored data is fetched. If a service code came back and
					// there is no usable swiped track (empty or keyed), track2 is rebuilt as ";",
					// card number, "=", expiry, service code and "?".
					if (tcode == "02") {
						string[] emvData = GetEmvCompletionData(order_id, txnNo);
						string track2Data=null,cardno=null,expireData=null;
						if (emvData!=null) {
							completionData = emvData[0];
							track2Data     = emvData[1];
							cardno         = emvData[2];
							expireData     = emvData[3];
						}
						if (track2Data!=null && (track2 == null || track2.Trim() == "" || track2.StartsWith("M")) ) {
							track2 = ";" + cardno + "=" + expireData + track2Data + "?";
							if (rsaEncryptor != null) {
								last4 = GetMaskedPan(track2);
								track2 = rsaEncryptor.Track2Encrypt(track2);
							}
						}
					}
				} catch {
					// Any failure while rebuilding completion data is reported as BadRequest,
					// whatever its real cause.
					throw new TerminalException(TerminalException.ErrorCodes.BadRequest);
				}
				StringBuilder cmd;
				// SAF layout: code, cents, track2, auth code and echo data joined with no
				// separator, ecom, SAF mode, invoice, tax cents. It applies only when Saf is on
				// and a non-blank safMode is given.
				if (Saf && safMode != null && safMode.Trim() != "") {
					cmd = new StringBuilder(tcode + FS + ToCentAmount(amount) + FS + track2 + FS + authCode + "" + echoData + FS +
						((ecom != null && ecom.Trim()!="") ? ecom : "") + FS + safMode + FS +
						((customerIdNumber != null && customerIdNumber.Trim()!="") ? customerIdNumber : "") + FS +
						((taxAmount != null && taxAmount.Trim()!="") ? ToCentAmount(taxAmount) : "" ));
					termReceipt.EchoData = echoData;
					termReceipt.TransType = tcode;
				} else {
					// The authorization field is filled only for codes 02, 11 and 03: 02 and 03
					// use the caller's auth code when present and fall back to eight A's, and 11
					// always uses the eight A's.
					cmd = new StringBuilder(tcode + FS + ToCentAmount(amount) + FS + track2 + FS +
						((tcode=="02" || tcode =="11" || tcode == "03") ? ((tcode=="02" || tcode == "03")
						&& authCode != null ? authCode : "AAAAAAAA") : "") +
						FS + completionData);

					string cashBackStr = "";
					termReceipt.TransType = tcode;
					// Only purchases carry cash-back and both surcharges, each converted to cents
					// or left blank.
					if (tcode == "00") {
						cashBackStr = FS + (cashBackAmount != null ? ToCentAmount(cashBackAmount) : "") +
								FS + (debitSurchargeAmount != null ? ToCentAmount(debitSurchargeAmount) : "") +
								FS + (creditSurchargeAmount != null ? ToCentAmount(creditSurchargeAmount) : "");
					}
					// Pads the fields between completion data and ecom with empty separators.
					// Purchases insert their three amounts in the middle and add one more
					// separator after ecom.
					cmd.Append("" + FS + FS + (tcode=="00"?cashBackStr:"") + FS + FS +
							((ecom != null && ecom.Trim()!="") ? ecom : "") + (tcode=="00"?"" + FS:""));
					// Completions and force posts omit the two AVS fields, so invoice and tax sit
					// two positions earlier for those codes.
					if (tcode != "02" && tcode != "03") {
						cmd.Append(FS + (avsAddress != null && avsAddress.Trim()!="" ? avsAddress : "") + FS +
								(avsZipCode != null && avsZipCode.Trim() != "" ? avsZipCode : ""));
					}
					cmd.Append(FS + (customerIdNumber != null && customerIdNumber.Trim()!="" ? customerIdNumber : "") + FS +
						(taxAmount != null && taxAmount.Trim()!="" ? ToCentAmount(taxAmount) : "" ));
				}

				// The device check comes after the command is built, so amount format errors
				// surface first, as Cancelled.
				if (sped == null) {
					throw new TerminalException(TerminalException.ErrorCodes.NoSped);
				}
				resReceiptId       = order_id;
				string spedResponse = sped.Request(cmd.ToString());
				// A "099" or "052" reply at this point skips the host. Any other reply is parsed
				// as an SPDH message, and a parse failure is treated as a device status.
				if (!spedResponse.StartsWith("099") && !spedResponse.StartsWith("052")) {
					Base24SpdhMsg b24SpdhMsg = null;
					try {
						b24SpdhMsg = new Base24SpdhMsg(spedResponse);
						string field6 = b24SpdhMsg.GetFid("6");
						// The chip flag is set when fid 6 contains the subfield marker followed by
						// E05.
						if (field6 != null && field6.IndexOf(HttpsPipe.subfidCharStr + "E05") >= 0) {
							isEmv = true;
						}
						if (isEmv) { panEntry = "C"; }
						track2 = b24SpdhMsg.GetFid("q");
						if (tip && tcode == "00") {
							// Tip is the total in fid B minus the amount, cash back and
							// surcharges. For example, B=1500 with amount "12.00" leaves 300,
							// which Dollarize makes "3.00"; zero or a negative result records no
							// tip.
							int sub = int.Parse(b24SpdhMsg.GetFid("B")) - int.Parse(ToCentAmount(amount));
							if (cashBackAmount != null && cashBackAmount.Trim() != "") {
								sub -= int.Parse(ToCentAmount(cashBackAmount));
							}
							if (debitSurchargeAmount != null && debitSurchargeAmount.Trim() != "") {
								sub -= int.Parse(ToCentAmount(debitSurchargeAmount));
							}
							if (creditSurchargeAmount != null && creditSurchargeAmount.Trim() != "") {
								sub -= int.Parse(ToCentAmount(creditSurchargeAmount));
							}
							if (sub > 0) {
								termReceipt.TipAmount = Dollarize(sub);
							}
						}
						reqTipAmount                = termReceipt.TipAmount;
						reqTransType                = termReceipt.TransType;
						reqDebitSurchargeAmount     = debitSurchargeAmount;
						reqCreditSurchargeAmount    = creditSurchargeAmount;
						reqCashBackAmount           = cashBackAmount;
						reqCustomerIdNumber         = customerIdNumber;
						reqTaxAmount                = taxAmount;
					} catch {
						// The first three characters are the device status. The raw response is
						// kept only for statuses starting with "6", which the catch block below
						// parses as EMV fields.
						string code = spedResponse.Substring(0,3);
						errCode = int.Parse(code);
						receiptMap["SpedResponse"] = spedResponse;
						if (!code.StartsWith("6")) {
							receiptMap["SpedResponse"] = "";
						}
						receiptMap["TC"] = tcode;
						throw new TerminalException(TerminalException.ErrorCodes.PospadError, code);
					}
					// fid D is read as the account type before SendToHost replaces the map.
					string terminalType = b24SpdhMsg.GetFid("D");
					receiptMap = SendToHost(tcode,new CardPresent(b24SpdhMsg.ToString(),card_type, order_id, txnNo, cust_id, false));

					// Mask the pan number for E-com transactions
					if (receiptMap["F4"] == null || ((string) receiptMap["F4"]).Trim() == "") {
						// Fills F4 from the track when the host gave none. GetMaskedPan returns
						// last4 instead when a keyed or rebuilt number set it.
						string panNo = GetMaskedPan(track2);
						receiptMap["F4"] = panNo;
					}

					termReceipt.FillFromReceiptMap(receiptMap);

					termReceipt.AccountType   = terminalType;
					termReceipt.Ecom          = ecom;
					termReceipt.StoreId       = store_id;
					termReceipt.ApiToken      = api_token;
					termReceipt.TerminalId    = TerminalId;
					termReceipt.ErrorMessage  = TerminalException.GetErrorMessage(termReceipt.ErrorCode);
					if (debitSurchargeAmount != null && debitSurchargeAmount.Trim() != "") {
						termReceipt.DebitSurchargeAmount = debitSurchargeAmount;
					}
					if (creditSurchargeAmount != null && creditSurchargeAmount.Trim() != "") {
						termReceipt.CreditSurchargeAmount = creditSurchargeAmount;
					}
					if (customerIdNumber != null && customerIdNumber.Trim() != "") {
						termReceipt.Level2Invoice = customerIdNumber;
					}
					if (taxAmount != null && taxAmount.Trim() != "") {
						termReceipt.Level2TaxAmount = taxAmount;
					}
					// Extends the completion data with twelve fields of the final device response.
					// The split with limit 15 leaves the tail in fields[14], which is re-split and
					// joined back to its first 12 fields. The result is then Base64-encoded for
					// EndTransaction.
					if (termReceipt.EmvCompletionData.Trim() != "") {
						string s=(string)receiptMap["SpedResponse"];
						string[] fields = s.Split(new char[]{FS},15);
						fields[14] = string.Join(new string(FS,1),fields[14].Split(new char[]{FS},13),0,12);
						termReceipt.EmvCompletionData=termReceipt.EmvCompletionData+FS+fields[14];
						termReceipt.EmvCompletionData = Convert.ToBase64String(Encoding.ASCII.GetBytes(termReceipt.EmvCompletionData));
						receiptMap["EmvCompletionData"] = termReceipt.EmvCompletionData;
					}
				} else {
					// An immediate "099" or "052" reply needs no host receipt; HasException is
					// "false", and the number comes from field 4 when present.
					receiptMap["SpedResponse"] = spedResponse;
					receiptMap["HasException"] = "false";
					string[] _flds_ = spedResponse.Split(new char[]{FS});
					if (_flds_.Length > 4) {
						receiptMap["F4"] = _flds_[4];
					}
				}
			}
			catch (Exception e) {
				// A network failure on a force post with SAF enabled is reported as NoError,
				// carrying the map held by the exception.
				if (e is TerminalException && ((TerminalException) e).ErrorCode==TerminalException.ErrorCodes.NetworkError && saf && tcode=="03") {
					receiptMap = ((TerminalException) e).ReceiptMap;
					receiptMap["HasException"] = "false";
					termReceipt.ErrorCode    = TerminalException.ErrorCodes.NoError;
					termReceipt.ErrorMessage = TerminalException.GetErrorMessage(TerminalException.ErrorCodes.NoError);
				} else {
					// Merges the map held by the exception and recovers the device status from the
					// first three digits of its SpedResponse.
					if (e is TerminalException && ((TerminalException) e).ReceiptMap != null) {
						foreach (string key in ((TerminalException) e).ReceiptMap.Keys) {
							receiptMap[key] = ((TerminalException) e).ReceiptMap[key];
						}
						string resp=(string)receiptMap["SpedResponse"];
						if (resp != null) {
							string r=resp.Substring(0,3);
							errCode = int.Parse(r);
						}
					}
					// A status starting with "6" is parsed as EMV fields when there are at least
					// 14. Any other status, including 0 when none was found, builds the receipt
					// from the captured fid values.
					if (!errCode.ToString().StartsWith("6")) {
						receiptMap["LA"] = fid_U;
						receiptMap["RN"] = TerminalId+fid_h;
						receiptMap["F4"] = GetMaskedPan(fid_q);
						receiptMap["AT"] = fid_D;
						receiptMap["pan_entry"] = panEntry;
					} else {
						string[] _flds_ = ((string)receiptMap["SpedResponse"]).Split(new char[]{FS});
						if (_flds_.Length >= 14) {
							FillReceiptMapFromEmvFields(receiptMap,_flds_);
						}
					}
					termReceipt.FillFromReceiptMap(receiptMap);
					if (e is CancelException) {
						termReceipt.ErrorCode    = TerminalException.ErrorCodes.Cancelled;
						termReceipt.ErrorMessage = TerminalException.GetErrorMessage(TerminalException.ErrorCodes.Cancelled);
					} else if (e is SpedNotConnectedException) {
						termReceipt.ErrorCode    = TerminalException.ErrorCodes.NoSped;
						termReceipt.ErrorMessage = TerminalException.GetErrorMessage(termReceipt.ErrorCode);
						callReceiptCallback(termReceipt);
						return termReceipt;
					} else if (e is TerminalException) {
						// Repeats the SAF rule for network errors that only show up once the
						// merged map has filled the receipt.
						if (termReceipt.ErrorCode == TerminalException.ErrorCodes.NetworkError && saf && tcode == "03") {
							receiptMap["HasException"] = "false";
							termReceipt.ErrorCode    = TerminalException.ErrorCodes.NoError;
							termReceipt.ErrorMessage = TerminalException.GetErrorMessage(TerminalException.ErrorCodes.NoError);
						} else {
							termReceipt.ErrorCode    = ((TerminalException) e).ErrorCode;
							termReceipt.ErrorMessage = ((TerminalException) e).ErrorMessage;
						}
					} else {
						termReceipt.ErrorCode    = TerminalException.ErrorCodes.UnknownError;
						termReceipt.ErrorMessage = e.Message;
					}
				}
				// EndTransaction reads from this map, so it must not be left null.
				if (receiptMap == null) {
					receiptMap = Receipt.GenReceiptMap();
				}
			}
			// Reversals deliver no receipt here. EndTransaction then only pauses and fires the
			// ready callback.
			if (!isReversal) {
				string hasExceptionFlag = (string) receiptMap["HasException"];
				// With encryption active, a non-empty device response is remapped from its own
				// fields when a HasException flag exists, or always for code "76". Code "76" is
				// read by DoSafAdmin_low.
				if (rsaEncryptor != null && (string)receiptMap["SpedResponse"] != "") {
					if (hasExceptionFlag != null || tcode == "76") {
						string spedResponse = (string) receiptMap["SpedResponse"];
						string[] fields = spedResponse.Split(new char[] {FS});
						if (tcode=="76") {
							DoSafAdmin_low(fields,termReceipt);
						} else {
							receiptMap = FillReceiptMapFromSpedResponseFields(fields);
							receiptMap["TC"] = tcode;
							receiptMap["SpedResponse"] = spedResponse;
							if (fields.Length > 8) {
								receiptMap["AC"] = fields[8];
							}
							termReceipt.FillFromReceiptMap(receiptMap);
						}
						// Missing card and transaction types fall back to the host's card type and
						// to field 1 of the device response.
						if (termReceipt.CardType == null || termReceipt.CardType.Trim() == "") {
							termReceipt.CardType = resCardType;
						}
						if (termReceipt.TransType == null || termReceipt.TransType.Trim() == "") {
							if (fields.Length > 1) {termReceipt.TransType = fields[1];}
						}
					}
				}
				callReceiptCallback(termReceipt);
			}
			EndTransaction(termReceipt,receiptMap);
			return termReceipt;
			}

		/// <summary>
		/// Returns completion data, service code, card number and expiry, or null when there is
		/// nothing usable. Host failures are swallowed, so a lookup error looks the same as no
		/// stored data.
		/// </summary>
		private string[] GetEmvCompletionData(string order_id, string txn_number) {
			EmvDataLookup emvDataLookup = new EmvDataLookup();
			emvDataLookup.OrderId       = order_id;
			emvDataLookup.TransactionNo = txn_number;
			Receipt receipt             = null;
			string  completionData      = null;
			string  serviceCode         = null;
			string  pan                 = null;
			string  expDate             = null;
			try {
				receipt = HttpsPipe.Send(this,host,store_id,api_token,emvDataLookup);
				completionData = receipt.GetEmvCompletionData();
				serviceCode    = receipt.GetServiceCode();
				pan            = receipt.GetPan();
				expDate        = receipt.GetExpDate();
				string pan_entry = receipt.GetPanEntry();
				if (pan_entry != null && pan_entry != "" && pan_entry.ToUpper() != "NULL") {
					panEntry = pan_entry;
				}
			}
			catch (Exception) {}
			string[] ret=new string[4];
			// Without stored completion data, a card number and expiry alone still produce a
			// result: 22 empty separators and then panEntry, which puts the entry mode in the 23rd
			// field.
			if (completionData==null || completionData == "" || completionData.ToUpper()=="NULL") {
				ret[0]="";
				ret[1]="";
				ret[2]="";
				ret[3]="";
				if (pan != null && pan.ToUpper() != "NULL" && expDate != null && expDate.ToUpper() != "NULL") {
					ret[0]=""+FS+FS+FS+FS+FS+FS+FS+FS+FS+FS+FS
						+FS+FS+FS+FS+FS+FS+FS+FS+FS+FS+FS+panEntry;
					if (serviceCode != null && serviceCode.ToUpper() != "NULL") {
						ret[1]=serviceCode;
					}
					ret[2]=pan;
					ret[3]=expDate;
					return ret;
				}
				// Null makes DoTransaction send empty completion data and keep the caller's track.
				return null;
			}
			try {
				// For isIngenicoDevice the decoded data is kept in order. Otherwise fields are
				// reordered as 0 to 6, 10, 11, 12, 7, 13 to 16, then 8, and fields 9 and those
				// after 16 are dropped.
				if (isIngenicoDevice()) {
					ret[0]=""+Encoding.ASCII.GetString(Convert.FromBase64String(completionData))+FS+panEntry;
				} else {
					string[] values = Encoding.ASCII.GetString(Convert.FromBase64String(completionData)).Split(new char[]{FS});
					ret[0]=""+values[0]+FS
						+values[1]+FS
						+values[2]+FS
						+values[3]+FS
						+values[4]+FS
						+values[5]+FS
						+values[6]+FS
						+values[10]+FS
						+values[11]+FS
						+values[12]+FS
						+values[7]+FS
						+values[13]+FS
						+values[14]+FS
						+values[15]+FS
						+values[16]+FS
						+values[8];
				}
			} catch (Exception) {
				// Bad Base64 or fewer than 17 decoded fields yield null, the same as having no
				// data.
				return null;
			}
			ret[1]=serviceCode;
			ret[2]=pan;
			ret[3]=expDate;
			return ret;
		}
			
		/// <summary>
		/// Returns only the four characters before "=", or the last four of the whole string when
		/// there is none. For example, "M1234567890123=2512?" gives "0123". Fewer than four
		/// characters before "=" throws ArgumentOutOfRangeException.
		/// </summary>
		internal string GetMaskedPan(string track2) {
			if (last4 != null) {
				return last4;
			}
			StringBuilder sb=new StringBuilder();
			if (track2 == null || track2 == "") { return sb.ToString(); }
			int i=track2.IndexOf("=");
			int card_no_len=(i!=-1?i:track2.Length);
			string last_four = track2.Substring(card_no_len-4,4);
			sb.Append(last_four);
			return sb.ToString();
		}

		public void KeyExchange() {
			// KeyExchange and Initialization both send code "90".
			Initialization(null);
		}
		public void KeyExchange(ReceiptReadyHandler receiptCallback) {
			Initialization(receiptCallback);
		}
		public void Initialization() {
			Initialization(null);
		}
		public void Initialization(ReceiptReadyHandler receiptCallback) {
			new TransactionBackground(this,null,null,null,null,null,null,TransactionType.Unknown,"90",null,
				null,null,null,null,null,null,null,null,
				null,null,null,null,receiptCallback);
		}

		/// <summary>
		/// Sends the initialization command, relays it through SendToHost, reloads the public key
		/// unless the host flagged an exception, and re-applies the SAF option.
		/// </summary>
		internal TerminalReceipt DoInitialization(ReceiptReadyHandler receiptCallback) {
			isEmv = false;
			currentReceiptCallback = receiptCallback;
			currentTrCallback      = trCallback;
			currentTerminalReady   = TerminalReady;
			IDictionary receiptMap = Receipt.GenReceiptMap();
			TerminalReceipt termReceipt = new TerminalReceipt();
			termReceipt.TransType = "90";
			try {
				if (sped == null) {
					throw new TerminalException(TerminalException.ErrorCodes.NoSped);
				}
				string cmd = GetInitializationCmd();
				string spedResponse = sped.Request(cmd);
				receiptMap = SendToHost("90",new CardPresent(spedResponse));
				if (receiptMap["HasException"] == null || ((string) receiptMap["HasException"]).ToLower() != "true") {
					InitPublicKeyData();
				}
				termReceipt.FillFromReceiptMap(receiptMap);
				// Runs after the receipt is filled, so a rejected SAF option turns an otherwise
				// successful initialization into a failure receipt.
				EnableOrDisableSaf(saf);
			}
			catch (Exception e) {
				if (e is CancelException) {
					termReceipt.ErrorCode    = TerminalException.ErrorCodes.Cancelled;
					termReceipt.ErrorMessage = TerminalException.GetErrorMessage(TerminalException.ErrorCodes.Cancelled);
				} else if (e is SpedNotConnectedException) {
					termReceipt.ErrorCode    = TerminalException.ErrorCodes.NoSped;
					termReceipt.ErrorMessage = TerminalException.GetErrorMessage(termReceipt.ErrorCode);
					callReceiptCallback(termReceipt);
					return termReceipt;
				} else if (e is TerminalException) {
					termReceipt.ErrorCode    = ((TerminalException) e).ErrorCode;
					termReceipt.ErrorMessage = ((TerminalException) e).ErrorMessage;
				} else {
					termReceipt.ErrorCode    = TerminalException.ErrorCodes.UnknownError;
					termReceipt.ErrorMessage = e.Message;
				}
			}
			callReceiptCallback(termReceipt);
			callTerminalReadyCallback();
			return termReceipt;
		}
			
		private void InitPublicKeyData() {
			// Requires an attached device. A null key map keeps the previous encryptor, if any.
			IDictionary pkdMap = sped.GetPublicKeyData();
			if (pkdMap != null) {
				rsaEncryptor=new RsaEncryptor((string) pkdMap["alias"],(string) pkdMap["modulus"],(string) pkdMap["exponent"]);
			}
		}

		public void MCEmvData() {
			MCEmvData(null);
		}

		public void MCEmvData(ReceiptReadyHandler receiptCallback) {
			new MCEmvDataBackground(this,receiptCallback);
		}

		internal TerminalReceipt DoMCEmvData(ReceiptReadyHandler receiptCallback) {
			currentReceiptCallback = receiptCallback;
			currentTrCallback      = trCallback;
			currentTerminalReady   = TerminalReady;
			TerminalReceipt termReceipt = new TerminalReceipt();
			try {
				if (sped == null) {
					throw new TerminalException(TerminalException.ErrorCodes.NoSped);
				}
				string[] emvData = sped.GetMCEmvData();
				if (emvData != null) {
					// Only entries 1 to 3 of the device answer are copied, and entry 0 is ignored.
					termReceipt.MCEmvData1 = emvData[1];
					termReceipt.MCEmvData2 = emvData[2];
					termReceipt.MCEmvData3 = emvData[3];
				}
			}
			catch (Exception e) {
				if (e is CancelException) {
					termReceipt.ErrorCode    = TerminalException.ErrorCodes.Cancelled;
					termReceipt.ErrorMessage = TerminalException.GetErrorMessage(TerminalException.ErrorCodes.Cancelled);
				} else if (e is SpedNotConnectedException) {
					termReceipt.ErrorCode    = TerminalException.ErrorCodes.NoSped;
					termReceipt.ErrorMessage = TerminalException.GetErrorMessage(termReceipt.ErrorCode);
					callReceiptCallback(termReceipt);
					return termReceipt;
				} else if (e is TerminalException) {
					termReceipt.ErrorCode    = ((TerminalException) e).ErrorCode;
					termReceipt.ErrorMessage = ((TerminalException) e).ErrorMessage;
				} else {
					termReceipt.ErrorCode    = TerminalException.ErrorCodes.UnknownError;
					termReceipt.ErrorMessage = e.Message;
				}
			}
			callReceiptCallback(termReceipt);
			callTerminalReadyCallback();
			return termReceipt;
		}

		private void TurnEchoDisplayOff() {
			// Its response is not checked, so a rejection here does not stop ConnectPinpad.
			sped.Request("43" + FS + "0");
		}

		private Language EchoDisplayLanguage {
			set {
				// English selects "0" and every other language "1". Only "099" or "052" count as
				// acceptance.
				string spedResponse=sped.Request("43" + FS + "1" + FS + (value == Language.English ? "0" : "1"));
				if (!spedResponse.StartsWith("099") && !spedResponse.StartsWith("052")) {
					throw new TerminalException(TerminalException.ErrorCodes.PospadError,spedResponse.Substring(0,3));
				}
			}
		}

		private void ResetPospad() {
			string spedResponse = sped.Request("97");
			// Reset is acknowledged with "098" or "052", not the "099" used by other commands.
			if (!spedResponse.StartsWith("098") && !spedResponse.StartsWith("052")) {
				throw new TerminalException(TerminalException.ErrorCodes.PospadError,spedResponse.Substring(0,3));
			}
		}

		private void EnableExtendedOption(string opt) {
			// Shared by the ML, PE, tip and SAF options: any reply other than "099" or "052"
			// throws PospadError with its first three characters.
			string spedResponse=sped.Request("87" + FS + opt);
			if (!spedResponse.StartsWith("099") && !spedResponse.StartsWith("052")) {
				throw new TerminalException(TerminalException.ErrorCodes.PospadError,spedResponse.Substring(0,3));
			}
		}

		private void EnableML() {
			EnableExtendedOption("ML");
		}

		private void EnableEmvPreauth() {
			EnableExtendedOption("PE");
		}

		private void EnableOrDisableTip(bool enable) {
			// The "87" option may throw, but the "86" settings command after it is attempted and
			// any failure of that command is swallowed.
			EnableExtendedOption(enable ? "TB" : "TF");
			try {
				// Disabling sends "1". Enabling sends the string form of the TipType value two
				// places up, followed by the three percentages, which may be null and then become
				// empty fields.
				string spedResponse=sped.Request("86" + FS + (!enable ? "1" : "" + (tipType + 2))
					+ FS + firstTipPercent + FS + secondTipPercent + FS + thirdTipPercent);
				if (!spedResponse.StartsWith("099") && !spedResponse.StartsWith("052")) {
					throw new TerminalException(TerminalException.ErrorCodes.PospadError,spedResponse.Substring(0,3));
				}
			}
			catch (Exception) {}
		}

		private void EnableOrDisableSaf(bool enable) {
			EnableExtendedOption(enable ? "SO" : "SF");
		}
			
		private string GetInitializationCmd() {
			// Trailing separator included; TerminalId may fetch the serial number from the device
			// here.
			return "90" + FS + TerminalId + FS + merchant_id + FS;
		}
			
		private string GetBatchCloseCmd() {
			return "65" + FS + FS + "C";
		}
			
		private string getServiceCode(string track2) {
			// Takes the three characters after the four-character expiry that follows "=". For
			// example, "…=2512101…?" gives "101".
			return (track2.Split(new char[]{'='})[1]).Substring(3,3);
		}

		/// <summary>
		/// Finishes every transaction. It posts EMV data for approved chip or preauth receipts,
		/// waits for the card to be removed, and fires the ready callback.
		/// </summary>
		private void EndTransaction(TerminalReceipt terminalReceipt, IDictionary retMap) {
			string spedResponse = (string) retMap["SpedResponse"];
			string[] spedResFields = spedResponse.Split(FS);
			// Reversals and status "607" only pause one second and fire the ready callback,
			// without waiting for card removal.
			if (isReversal || spedResFields[0] == "607") {
				Thread.Sleep(1000);
				callTerminalReadyCallback();
				return;
			}
			if (isEmv || terminalReceipt.TransCode == TransCode.Preauth) {
				if (terminalReceipt.TransactionNo != null) {
					if (spedResFields[0] == "099" || spedResFields[0] == "052") {
						try {
							EmvDataAdd emvDataAdd   = new EmvDataAdd();
							emvDataAdd.OrderId      = terminalReceipt.OrderId;
							emvDataAdd.TransactionNo= terminalReceipt.TransactionNo;
							// The service code is the part of field 5 after its first four
							// characters.
							if (spedResFields[5] != null && spedResFields[5].Trim() != "") {
								emvDataAdd.ServiceCode = spedResFields[5].Substring(4);
							}
							emvDataAdd.PanEntry     = (string) retMap["pan_entry"];
							try {
								emvDataAdd.Aid              = (string) retMap["aid"];
								emvDataAdd.AppLabel         = (string) retMap["app_label"];
								emvDataAdd.AppPreferredName = (string) retMap["app_preferred_name"];
								emvDataAdd.CardPlan         = (string) retMap["card_plan"];
								emvDataAdd.ARQC             = (string) retMap["arqc"];
								emvDataAdd.TvrARQC          = (string) retMap["tvr_arqc"];
								emvDataAdd.TCACC            = (string) retMap["tc_acc"];
								emvDataAdd.TvrTCACC         = (string) retMap["tvr_tc_acc"];
							} catch {}
							if (retMap["EmvCompletionData"] != null) {
								emvDataAdd.CompletionData = (string) retMap["EmvCompletionData"];
							}
							// Fields 22 and 23 are optional trailing fields, read only when
							// present.
							if (spedResFields.Length > 22) {
								emvDataAdd.CvmIndicator = spedResFields[22];
							}
							if (spedResFields.Length > 23) {
								emvDataAdd.TSI = spedResFields[23];
							}
							HttpsPipe.Send(this,host,store_id,api_token,emvDataAdd);
						}
						catch (Exception) {
							// do nothing. EmvDataAdd failed because wrong data in spedResFields
						}
					}
				}
			}
			waitForCardRemoval();				// blocks until cardholder removes card
			callTerminalReadyCallback();
		}
			
		/// <summary>
		/// Polls the device with ACK plus "97" until it answers "098" or "052". The loop has no
		/// attempt limit, so it ends only on those answers or when Request throws.
		/// </summary>
		internal void waitForCardRemoval() {
			bool done = false;
			Thread.Sleep(1000);
			do {
				string spedResponse=sped.Request("" + Ascii.ACK + "97");
				if (spedResponse.StartsWith("098") || spedResponse.StartsWith("052")) {
					done = true;
				}
			} while (!done);
		}
			
		/// <summary>
		/// Synchronized locks this instance, so a receipt delivery never runs alongside a
		/// ready-callback call on the same terminal.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		internal void callReceiptCallback(TerminalReceipt termReceipt) {
			// A null receipt is replaced by a minimal one built from the captured fid values and
			// panEntry.
			if (termReceipt == null) {
				IDictionary minResponse = new ListDictionary();
				minResponse["AT"] = fid_D;
				minResponse["LA"] = fid_U;
				minResponse["F4"] = GetMaskedPan(fid_q);
				minResponse["RN"] = TerminalId + fid_h;
				minResponse["pan_entry"] = panEntry;
				termReceipt = new TerminalReceipt();
				termReceipt.FillFromReceiptMap(minResponse);
			}
			// The callback is one-shot: it is cleared after use, and ReceiptReady plus the req*
			// reset happen only when a per-call callback was armed.
			if (currentReceiptCallback != null) {
				currentReceiptCallback(termReceipt);
				currentReceiptCallback = null;
				if (ReceiptReady != null) {
					ReceiptReady(termReceipt);
				}
				// Reset.
				reqTipAmount                = "0.00";
				reqTransType                = "";
				reqDebitSurchargeAmount     = "0.00";
				reqCreditSurchargeAmount    = "0.00";
				reqCashBackAmount           = "0.00";
				reqCustomerIdNumber         = "";
				reqTaxAmount                = "0.00";
			}
		}

		/// <summary>
		/// Returns true when either ready callback was armed and has now fired. Each arming is
		/// cleared, so a second call without re-arming does nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		internal bool callTerminalReadyCallback() {
			bool callbackCalled = false;
			if (currentTrCallback != null) {
				trCallback();
				currentTrCallback = null;
				callbackCalled    = true;
			}
			if (currentTerminalReady != null) {
				TerminalReady();
				currentTerminalReady = null;
				callbackCalled       = true;
			}
			return callbackCalled;
		}

		public void SpedReadTrack2() {
			// The overloads differ only in whether a receipt callback is passed to the background
			// object.
			new SpedReadTrack2Background(this,null);
		}
		public void SpedReadTrack2(Language lang) {
			new SpedReadTrack2Background(this,null);
		}
		public void SpedReadTrack2(ReceiptReadyHandler receiptCallback) {
			new SpedReadTrack2Background(this,receiptCallback);
		}
		public void SpedReadTrack2(Language lang,ReceiptReadyHandler receiptCallback) {
			new SpedReadTrack2Background(this,receiptCallback);
		}

		public void SignatureCapture(ReceiptReadyHandler receiptCallback) {
			new SignatureCaptureBackground(this,receiptCallback);
		}

		public void SignatureCapture(SignatureCaptureFileFormat signatureCaptureFileFormat,
			ReceiptReadyHandler receiptCallback) {
			new SignatureCaptureBackground(this,signatureCaptureFileFormat,receiptCallback);
		}

		public void SafAdmin(string tcode, string order_id) {
			// Code "76" runs the full DoTransaction path with empty card fields. Every other code
			// goes to DoSafAdmin as a bare device command.
			if ("76" == tcode) {
				new TransactionBackground(this,order_id,null,"","","","",TransactionType.Unknown,tcode,"","",
						"","","","",null,null,null,
						null,null,null,null,null);
			} else {
				new SafAdminBackground(this,tcode,order_id,null);
			}
		}
		public void SafAdmin(string tcode, string order_id, ReceiptReadyHandler receiptCallback) {
			if ("76" == tcode) {
				new TransactionBackground(this,order_id,null,"","","","",TransactionType.Unknown,tcode,"","",
						"","","","",null,null,null,
						null,null,null,null,receiptCallback);
			} else {
				new SafAdminBackground(this,tcode,order_id,receiptCallback);
			}
		}

		/// <summary>
		/// Reads the SAF count from field 2, and with more fields the last four of field 4, the
		/// cents in field 6, the auth code in field 7 and echo data in field 8. For example, field
		/// 6 "1250" becomes "12.50".
		/// </summary>
		internal void DoSafAdmin_low(string[] fields,TerminalReceipt termReceipt) {
			if (fields.Length > 2) {
				termReceipt.SafCount = fields[2];
				if (fields.Length > 3) {
					termReceipt.Pan      = fields[4].Substring(fields[4].Length-4);
					termReceipt.Amount   = Dollarize(int.Parse(fields[6]));
					termReceipt.AuthCode = fields[7];
					if (fields.Length > 8) {
						termReceipt.EchoData = fields[8];
					}
				}
			}
		}
			
		internal TerminalReceipt DoSafAdmin(string tcode, string order_id, ReceiptReadyHandler receiptCallback) {
			TerminalReceipt termReceipt = new TerminalReceipt();
			termReceipt.TerminalId      = TerminalId;
			termReceipt.StoreId         = StoreId;
			termReceipt.ApiToken        = ApiToken;
			termReceipt.OrderId         = order_id;
			termReceipt.Completed       = "false";
			termReceipt.TransType       = tcode;
			try {
				if (sped == null) {
					throw new TerminalException(TerminalException.ErrorCodes.NoSped);
				}
				// The transaction code itself is the whole device command.
				string spedResponse = sped.Request(tcode);
				string[] spedResFields = spedResponse.Split(FS);
				DoSafAdmin_low(spedResFields,termReceipt);
				// For code "85", status "174" reports a count of "000", but the receipt still ends
				// as a PospadError because only "099" passes.
				if ((tcode == "85") && (spedResFields[0] == "174")) {
					termReceipt.SafCount="000";
				}
				if (spedResFields[0] != "099") {
					throw new TerminalException(TerminalException.ErrorCodes.PospadError,spedResFields[0]);
				}
			}
			catch (Exception e) {
				if (e is SpedNotConnectedException) {
					termReceipt.ErrorCode    = TerminalException.ErrorCodes.NoSped;
					termReceipt.ErrorMessage = TerminalException.GetErrorMessage(termReceipt.ErrorCode);
					callReceiptCallback(termReceipt);
					return termReceipt;
				} else if (e is TerminalException) {
					termReceipt.ErrorCode    = ((TerminalException) e).ErrorCode;
					termReceipt.ErrorMessage = ((TerminalException) e).ErrorMessage;
				} else {
					termReceipt.ErrorCode    = TerminalException.ErrorCodes.UnknownError;
					termReceipt.ErrorMessage = e.Message;
				}
			}
			// Unlike the other Do* methods, the callbacks are armed after the work. The early
			// NoSped return above happens before this arming.
			currentReceiptCallback = receiptCallback;
			currentTrCallback      = trCallback;
			currentTerminalReady   = TerminalReady;
			callReceiptCallback(termReceipt);
			callTerminalReadyCallback();
			return termReceipt;
		}

		public void SpedDisplayApprovedPrompt(Language lang) {
			// The message keys "approved" and "not approved" are resolved by Sped.Display.
			new SpedDisplayPromptBackground(this,"approved",lang);
		}
			
		public void SpedDisplayDeclinedPrompt(Language lang) {
			new SpedDisplayPromptBackground(this,"not approved",lang);
		}

		/// <summary>
		/// Rethrows whatever SpedDisplayPrompt lets through. That method does nothing without a
		/// device and swallows display failures.
		/// </summary>
		internal void DoSpedDisplayPrompt(string msgKey, Language lang) {
			try {
				SpedDisplayPrompt(msgKey,lang);
			} catch (Exception e) {
				throw e;
			}
		}

		private void SpedDisplayPrompt(string msgKey, Language lang) {
			if (sped == null) { return; }
			try {
				sped.Display(msgKey,lang);
			} catch {
			}
		}

		/// <summary>
		/// Maps a final device response into receipt keys: 0 status, 1 code, 2 YYMMDDhhmmss, 3
		/// cents, 4 card number, 5 service code, 6 ISO, 7 response code, 9 and 11 reference, 10
		/// language, 12 entry mode, 13 account type. Fields 14 to 23 differ by device.
		/// </summary>
		internal void FillReceiptMapFromEmvFields(IDictionary receiptMap, string[] fields) {
			try {
				if (fields.Length > 1) {
					receiptMap["TC"] = fields[1];
				}
				bool isIngenico = isIngenicoDevice();
				// Status "614" uses the captured fid values instead of the response fields.
				if (fields[0] == "614") {	// track1-track2 mismatch
					receiptMap["LA"] = fid_U;
					receiptMap["RN"] = TerminalId + fid_h;
					receiptMap["F4"] = GetMaskedPan(fid_q);
					receiptMap["AT"] = fid_D;
					receiptMap["pan_entry"] = panEntry;
					return;
				}
				// Reference number is field 11 followed by field 9.
				receiptMap["RN"] = fields[11] + fields[9];

				string x=(string)receiptMap["RS"];
				if (x==null) {
					receiptMap["RS"] = "";
				}
				x=(string)receiptMap["TN"];
				if (x==null) {
					receiptMap["TN"] = "";
				}
				// Status "607" sets response code "991". "608" sets "990" for chip reversals and
				// otherwise rebuilds the reference number from field 11 and fid_h.
				if (fields[0] == "607") {
					receiptMap["RS"] = "991";
				} else if (fields[0] == "608") {
					if (isChipReversal) {
						receiptMap["RS"] = "990";
					} else {
						receiptMap["RN"] = fields[11]+fid_h;
					}
				} else if (fields[0] == "616" || fields[0] == "640") {
					receiptMap["CT"] = resCardType;
					receiptMap["IS"] = fields[6];
					receiptMap["RS"] = fields[7];
					if (!isReversal && receiptMap["RS"]=="") {
						receiptMap["RS"] = b24ResCode;
					}
					if (!isReversal && receiptMap["IS"]=="") {
						receiptMap["IS"] = b24ISOCode;
					}
				}
				// A missing TN was set to the literal empty string above, which this test matches,
				// so it takes the host transaction number.
				if (receiptMap["TN"]=="") {
					receiptMap["TN"] = resTxnNumber;
				}

				if (receiptMap["OI"] == null || ((string) receiptMap["OI"]).Trim() == "") {
					receiptMap["OI"] = resReceiptId;
				}
				receiptMap["request_tip_amount"]                     = reqTipAmount;
				receiptMap["request_trans_type"]                     = reqTransType;
				receiptMap["request_debit_surcharge_amount"]         = reqDebitSurchargeAmount;
				receiptMap["request_credit_surcharge_amount"]        = reqCreditSurchargeAmount;
				receiptMap["request_cashback_amount"]                = reqCashBackAmount;
				receiptMap["request_customer_id_number"]             = reqCustomerIdNumber;
				receiptMap["request_tax_amount"]                     = reqTaxAmount;

				receiptMap["AT"] = fields[13];
				receiptMap["LA"] = fields[10];
				receiptMap["F4"] = GetMaskedPan(fields[4]);
				receiptMap["pan_entry"] = "";
				receiptMap["aid"] = "";
				receiptMap["app_label"] = "";
				receiptMap["app_preferred_name"] = "";
				receiptMap["card_plan"] = "";
				receiptMap["arqc"] = "";
				receiptMap["tvr_arqc"] = "";
				receiptMap["tc_acc"] = "";
				receiptMap["tvr_tc_acc"] = "";
				receiptMap["cvm_indicator"] = "";
				if (fields.Length > 5 && fields[5].Length > 4) {
					receiptMap["service_code"] = fields[5].Substring(4);
				}
				// The date gets a "20" century prefix. For example, "251231235959" gives TD
				// "2025-12-31" and TI "23:59:59".
				receiptMap["TD"] = "20" + fields[2].Substring(0,2) + "-" + fields[2].Substring(2,2) + "-" + fields[2].Substring(4,2);
				receiptMap["TI"] = fields[2].Substring(6,2) + ":" + fields[2].Substring(8,2) + ":" + fields[2].Substring(10,2);
				if (!(fields[3].Trim() == "")) {
					receiptMap["AM"] = Dollarize(int.Parse(fields[3]));
				}
				receiptMap["pan_entry"] = fields[12];
				// For isIngenicoDevice, card plan is field 17, AID 14, labels 15 and 16,
				// cryptograms 18 to 21, and CVM 22. Otherwise card plan is 14, CVM 15, AID 17,
				// labels 18 and 19, and cryptograms 20 to 23.
				receiptMap["card_plan"] = isIngenico ? fields[17] : fields[14];
				if (!isIngenico) {
					receiptMap["cvm_indicator"] = fields[15];
				}
				receiptMap["aid"] = isIngenico ? fields[14] : fields[17];
				receiptMap["app_label"] = isIngenico ? fields[15] : fields[18];
				receiptMap["app_preferred_name"] = isIngenico ? fields[16] : fields[19];
				receiptMap["arqc"] = isIngenico ? fields[18] : fields[20];
				receiptMap["tvr_arqc"] = isIngenico ? fields[19] : fields[21];
				receiptMap["tc_acc"] = isIngenico ? fields[20] : fields[22];
				receiptMap["tvr_tc_acc"] = isIngenico ? fields[21] : fields[23];
				if (isIngenico && fields.Length > 22) {
					receiptMap["cvm_indicator"] = fields[22];
				}
				if (fields.Length > 23) {
					receiptMap["tsi"] = fields[23];
				}
				if (fields.Length > 25) {
					receiptMap["CT"] = fields[25]; // Field 26 of MC EMV Receipt Response
				}
			} catch (Exception) {
			}
		}

        /// <summary>
        /// Relays SPDH messages between device and host until the device gives a final status. The
        /// inner loop runs while the device answers "9." with another message, and the outer loop
        /// repeats after the "99" query, for example after a retry code.
        /// </summary>
        private IDictionary SendToHost(string tCode, Transaction txnXml) {
            Receipt receipt = null;
            IDictionary receiptMap = Receipt.GenReceiptMap();
            string spdh = txnXml.GetField("spdh");
			txnXml.SetField("is_retry","false");
            string spedResponse = null;
			isReversal = false;
			isChipReversal = false;
            string spedRequest = null;
			string messageSubtype = null;
			string responseCode = null;
			b24ResCode = "";
			b24ISOCode = "";
			resTxnNumber = "";
			resCardType = "";
            do { 
				Base24SpdhMsg b24Spdh = null;
                do {
                    try {
						b24Spdh = new Base24SpdhMsg(spdh);
						b24Spdh.GetSpdhField("MESSAGE TYPE");
						messageSubtype = b24Spdh.GetSpdhField("MESSAGE SUBTYPE");
						responseCode	= b24Spdh.GetSpdhField("RESPONSE CODE");
						b24Spdh.GetSpdhField("TRANSACTION CODE");
						b24Spdh.GetSpdhField("TRANSMISSION NUMBER");
						// Each outgoing message carries the current merchant id in fid d. The
						// first non-empty fid h, q, U, D and e are kept for fallback receipts.
						b24Spdh.SetFid("d",merchant_id);
						if (fid_h == null || fid_h=="") {
							fid_h = b24Spdh.GetFid("h");
						}
						if (fid_q == null || fid_q=="") {
							fid_q = b24Spdh.GetFid("q");
						}
						if (fid_U == null || fid_U=="") {
							fid_U = b24Spdh.GetFid("U");
						}
						if (fid_D == null || fid_D=="") {
							fid_D = b24Spdh.GetFid("D");
						}
						if (fid_e == null || fid_e=="") {
							fid_e = b24Spdh.GetFid("e");
						}
						spdh = b24Spdh.ToString();
						txnXml.SetField("spdh",spdh);
						if (messageSubtype=="R" || messageSubtype=="T" || messageSubtype=="C" || messageSubtype=="I") {
							isReversal = true;
							if (messageSubtype=="I") {
								isChipReversal = true;
							}
							b24Spdh = new Base24SpdhMsg(spedRequest.Substring(0,75) + spdh);
							b24Spdh.SetMlField("MESSAGE TYPE","0420");
							b24Spdh.SetSpdhField("MESSAGE SUBTYPE",messageSubtype);
							txnXml.SetField("spdh",b24Spdh.ToString());
							txnXml.SetField("txn_number",(string) receiptMap["TN"]);
						}
						receipt  = HttpsPipe.Send(this,host,store_id,api_token,txnXml);
						receiptMap = HttpsPipe.CreateReceiptMap(receipt);

						// A merchant id returned by the host replaces the one used for later
						// messages.
						string mid = (new Base24SpdhMsg((string)receiptMap["spdh"])).GetFid("d");
						if (mid != null) {merchant_id=mid;}
						// Response code "899" asks for resequencing, so the next request carries
						// is_reseq and the transaction number.
						if (receiptMap["RS"] != null && ((string)receiptMap["RS"])=="899") {
							txnXml.SetField("is_reseq","true");
							txnXml.SetField("txn_number",(string)receiptMap["TN"]);
						} else {
							txnXml.SetField("is_reseq","false");
						}
                    }
                    catch (Exception e) {
						if (receipt == null) {
							receipt = new Receipt();
						}
						syncTerminalException = null;
                        if (e is BadSpdhException) {
							syncTerminalException = new TerminalException(TerminalException.ErrorCodes.BadRequest);
							// On any host failure the device is sent "97" first. The exception is
							// then remapped: unknown errors, card type mismatch, host errors on
							// completed receipts, bad requests and network errors each get a
							// TerminalException, and any other error is rethrown.
							spedResponse = sped.Request("97");
                        } else {
							if (e is TerminalException) {
								syncTerminalException = (TerminalException) e;
							}
							spedResponse = sped.Request("97");
                        }
						receiptMap["SpedResponse"] = spedResponse;
						if (!(e is BadSpdhException) && !(e is TerminalException)) {
                            throw new TerminalException(TerminalException.ErrorCodes.UnknownError,e.Message);
						} else if (e is TerminalException && ((TerminalException)e).ErrorCode==TerminalException.ErrorCodes.CardTypeMismatch) {
							throw new TerminalException(TerminalException.ErrorCodes.CardTypeMismatch,receiptMap);
						} else if (receipt.GetComplete() == "true") {
							throw new TerminalException(TerminalException.ErrorCodes.HostError,receiptMap);
						} else if (e is BadSpdhException) {
							throw new TerminalException(TerminalException.ErrorCodes.BadRequest,receiptMap);
						} else if (e is TerminalException && ((TerminalException) e).ErrorCode == TerminalException.ErrorCodes.NetworkError) {
							throw new TerminalException(TerminalException.ErrorCodes.NetworkError,receiptMap);
                        } else { throw e;}
                    }

					// The host reply starts with a 75-character header. It is stripped, and fid d
					// removed, before the message goes back to the device.
					spedRequest = (string) receiptMap["spdh"];
					// Reversals leave both loops after a single host exchange.
					if (isReversal) {
						break;
					}

					Base24SpdhMsg requestSpdh = new Base24SpdhMsg(spedRequest.Substring(75));
					requestSpdh.RemoveFid("d");

					b24ResCode = requestSpdh.GetSpdhField("RESPONSE CODE");
					b24ISOCode = receipt.GetISO();
					resTxnNumber = receipt.GetTxnNumber();
					resReceiptId       = receipt.GetReceiptId();
					resCardType		= receipt.GetCardType();
					spedResponse   = sped.Request(requestSpdh.ToString());
					spdh = spedResponse;
                }
				while (spedResponse.StartsWith("9."));

				if (isReversal) {
					break;
				}
				// A "011" reply to a preauth keeps everything after its first four characters as
				// completion data.
				if (tCode == "01" && spedResponse.StartsWith("011")) {
					receiptMap["EmvCompletionData"] = spedResponse.Substring(4);
				}
                spedResponse = sped.Request("99");
				bool isRetry = false;
				// The retry check only runs when the reply does not start with "9.", because of
				// short-circuit evaluation. A retry sends "98" and uses that answer as the next
				// message.
				if (spedResponse.StartsWith("9.") || (isRetry=isRetryCode(spedResponse.Substring(0,3)))) {
					if ( isRetry ) {
						spedResponse = sped.Request("98");
						txnXml.SetField("is_retry","true");
					}
					spdh = spedResponse;
				}
				// Batch close also ends on "006" or "007".
				if (tCode == "65" && (spedResponse.StartsWith("006") || spedResponse.StartsWith("007"))) { break; }
            } while (!spedResponse.StartsWith("099") && !spedResponse.StartsWith("307") && !spedResponse.StartsWith("051") && !spedResponse.StartsWith("052"));

			receiptMap["SpedResponse"] = spedResponse;
			// Reversals report the device's own response code, not the host's.
			if (isReversal) {
				receiptMap["RS"] = responseCode;
			} else {
				receiptMap["RS"] = receipt.GetResponseCode();
			}

			receiptMap["OI"] = receipt.GetReceiptId();
			receiptMap["AC"] = receipt.GetAuthCode();
			receiptMap["TN"] = receipt.GetTxnNumber();
			string ct=receipt.GetCardType();
			if (ct != null) {
				ct = ct.Trim();
			}
			receiptMap["CT"] = ct;
			receiptMap["AT"] = fid_D;
			receiptMap["TD"] = receipt.GetTransDate();
			receiptMap["TI"] = receipt.GetTransTime();
			receiptMap["RN"] = receipt.GetReferenceNum();
			receiptMap["IS"] = receipt.GetISO();
			receiptMap["AM"] = receipt.GetTransAmount();
			receiptMap["LA"] = fid_U;
			receiptMap["EC"] = fid_e;
			receiptMap["F4"] = GetMaskedPan(fid_q);
			receiptMap["SpedResponse"] = spedResponse;
			if (spedResponse != null) {
				string[] fields = spedResponse.Split(FS);
				// Batch close and initialization responses are never read for card or EMV fields.
				if (tCode != "65" && tCode != "90" && fields.Length >= 13) {
					receiptMap["F4"] = GetMaskedPan(fields[4]);
				}
				// A response counts as chip when the flag was already set or field 12 is "C", "H"
				// or "Q".
				if (tCode != "65" && tCode != "90" &&
					(isEmv || (fields.Length > 12 && (fields[12]=="C" || fields[12]=="H" || fields[12]=="Q")))) {
					isEmv = true;
					if (!isReversal) {
						FillReceiptMapFromEmvFields(receiptMap,fields);
					}
				} else {
					if (fields.Length > 12 && tCode != "65" && tCode != "90") {
						if (spedResponse.StartsWith("099") || spedResponse.StartsWith("052")) {
							receiptMap["F4"] = GetMaskedPan(fields[4]);
						}
						receiptMap["pan_entry"] = fields[12];
					}
					isEmv = false;
				}
				// Optional tail fields: 24 cash-back cents (blank for preauth), 25 card type, 29
				// CVD result, 30 AVS result.
				if (fields.Length > 24 && (fields[24].Trim() != "")) {
					receiptMap["cashback_amount"] = (tCode=="01" ? "" : Dollarize(int.Parse(fields[24])));
				}
				if (fields.Length > 25 && (fields[25].Trim() != "")) {
					receiptMap["CT"] = fields[25];
				}
				if (fields.Length > 29 && (fields[29].Trim() != "")) {
					receiptMap["cvd_result"] = fields[29];
				}
				if (fields.Length > 30 && (fields[30].Trim() != "")) {
					receiptMap["avs_result"] = fields[30];
				}
			}
			return receiptMap;
        }
		
	    /// <summary>
	    /// Pads to at least three digits before inserting the dot, so 5 becomes "005" and then
	    /// "0.05", and 1250 becomes "12.50".
	    /// </summary>
	    internal static string Dollarize(int cents) {
            // converts cents to dollars
            StringBuilder sb = new StringBuilder(Convert.ToString(cents));
            if (sb.ToString().Length < 3) {
                sb = new StringBuilder(sb.ToString().PadLeft(3, '0'));
            }
            sb.Insert(sb.Length - 2, '.');
            return sb.ToString();
        }
			
		internal bool RequiresFidC(string tCode) {
			// Only codes 11, 12 and 02 return true.
			if (tCode == "11" || tCode == "12" || tCode == "02") {
				return true;
			}
			return false;
		}
			
		private string DoSpedReadTrack2_low(int indicator, string entryMethod) {
			string track2 = null;
			// Sends "41" with an indicator and an entry-method string. An accepted reply yields
			// everything after its first eight characters, "401" becomes a cancellation, and any
			// other reply returns null.
			string spedResponse = sped.Request("41" + FS + indicator + FS + entryMethod);
			if (spedResponse.StartsWith("099") || spedResponse.StartsWith("052")) {
				track2 = spedResponse.Substring(8);
			} else if (spedResponse.StartsWith("401")) {
				throw new CancelException("Cancelled");
			}
			return track2;
		}
		
		internal TerminalReceipt DoSpedReadTrack2(ReceiptReadyHandler receiptCallback) {
			currentReceiptCallback = receiptCallback;
			currentTrCallback      = trCallback;
			currentTerminalReady   = TerminalReady;
			string track2 = null;
			TerminalReceipt termReceipt = new TerminalReceipt();
			try {
				if (sped == null) {
					throw new TerminalException(TerminalException.ErrorCodes.NoSped);
				}
				// Uses indicator 2 with entry methods "YNY".
				track2=DoSpedReadTrack2_low(2,"YNY");
			} catch (Exception e) {
				if (e is CancelException) {
					termReceipt.ErrorCode    = TerminalException.ErrorCodes.Cancelled;
					termReceipt.ErrorMessage = TerminalException.GetErrorMessage(TerminalException.ErrorCodes.Cancelled);
				} else if (e is SpedNotConnectedException) {
					termReceipt.ErrorCode    = TerminalException.ErrorCodes.NoSped;
					termReceipt.ErrorMessage = TerminalException.GetErrorMessage(termReceipt.ErrorCode);
					callReceiptCallback(termReceipt);
					return termReceipt;
				} else if (e is TerminalException) {
					termReceipt.ErrorCode    = ((TerminalException) e).ErrorCode;
					termReceipt.ErrorMessage = ((TerminalException) e).ErrorMessage;
				} else {
					termReceipt.ErrorCode    = TerminalException.ErrorCodes.UnknownError;
					termReceipt.ErrorMessage = e.Message;
				}
			}
			if (track2 != null) {
				// Appends the "?" end marker when the device left it off. A null track is reported
				// as an empty string.
				termReceipt.track2 = track2 + (track2[track2.Length-1] != '?' ? "?" : "");
			} else {
				termReceipt.track2 = "";
			}
			callReceiptCallback(termReceipt);
			callTerminalReadyCallback();
			return termReceipt;
		}
			
		internal TerminalReceipt DoSignatureCapture(SignatureCaptureFileFormat format,ReceiptReadyHandler receiptCallback) {
			currentReceiptCallback = receiptCallback;
			currentTrCallback      = trCallback;
			currentTerminalReady   = TerminalReady;
			string signature = null;
			// RAW selects device format "T" and every other format "P".
			string fmt = (format==SignatureCaptureFileFormat.RAW ? "T" : "P");
			TerminalReceipt termReceipt = new TerminalReceipt();
			try {
				if (sped == null) {
					throw new TerminalException(TerminalException.ErrorCodes.NoSped);
				}
				string status = "002";
				string frmt = fmt;
				StringBuilder sb = new StringBuilder();
				// The first request names the format and later ones send "*". Status "002" means
				// another chunk follows, and field 3 of each "002" or "099" reply is appended.
				do {
					string spedResponse = sped.Request("73" + FS + frmt + FS + "1024");
					string[] fields = spedResponse.Split(FS);
					status = fields[0];
					if (status == "099" || status == "002") {
						sb.Append(fields[3]);
					}
					frmt = "*";
				} while (status == "002");
				// Only a final "099" yields the signature. Any other ending reports an empty
				// signature.
				if (status == "099") {
					signature = sb.ToString();
				}
			} catch (Exception e) {
				if (e is CancelException) {
					termReceipt.ErrorCode    = TerminalException.ErrorCodes.Cancelled;
					termReceipt.ErrorMessage = TerminalException.GetErrorMessage(TerminalException.ErrorCodes.Cancelled);
				} else if (e is SpedNotConnectedException) {
					termReceipt.ErrorCode    = TerminalException.ErrorCodes.NoSped;
					termReceipt.ErrorMessage = TerminalException.GetErrorMessage(termReceipt.ErrorCode);
					callReceiptCallback(termReceipt);
					return termReceipt;
				} else if (e is TerminalException) {
						termReceipt.ErrorCode    = ((TerminalException) e).ErrorCode;
					termReceipt.ErrorMessage = ((TerminalException) e).ErrorMessage;
				} else {
					termReceipt.ErrorCode    = TerminalException.ErrorCodes.UnknownError;
					termReceipt.ErrorMessage = e.Message;
				}
			}
			if (signature == null) { signature = ""; }
			termReceipt.Signature = signature;
			callReceiptCallback(termReceipt);
			callTerminalReadyCallback();
			return termReceipt;
		}

		public SignatureCaptureFileFormat SignatureCaptureFileFormat {
			get {
				return signatureCaptureFileFormat;
			}
			set {
				signatureCaptureFileFormat = value;
			}
		}
			
		internal void DummyReceiptHandler(TerminalReceipt termReceipt) {}
	
		/// <summary>
		/// Builds a fresh map from raw response fields. More than 14 fields switch the transaction
		/// to chip and hand the map to FillReceiptMapFromEmvFields.
		/// </summary>
		private IDictionary FillReceiptMapFromSpedResponseFields(string[] fields) {
			IDictionary receiptMap = new ListDictionary();
			if (fields.Length > 3) {
				receiptMap["F4"] = GetMaskedPan(fields[4]);
			}
			if (fields.Length > 5 && fields[5].Length > 4) {
				receiptMap["service_code"] = fields[5].Substring(4);
			}

			if (fields.Length >= 13) {
				receiptMap["pan_entry"] = fields[12];
			}

			if (fields.Length > 14) {
				isEmv = true;
				FillReceiptMapFromEmvFields(receiptMap,fields);
			}
			return receiptMap;
		}

		#region Gift BIN Ranges

		/// <summary>
		/// Wraps the device's gift BIN range commands: "77" with A or D to add or delete a range,
		/// and "78" to list them.
		/// </summary>
		internal class BinRanges {
			public BinRanges(Terminal terminal) {
				this.terminal=terminal;
			}

			const char FS = (char) 0x1C;
			Terminal terminal;
			private object op(BinRange binRange, string op) {
				object ret = null;
				// The device check sits outside the try block, so a missing device throws without
				// firing the ready callback.
				if (terminal.sped==null) { throw new TerminalException(TerminalException.ErrorCodes.NoSped); }
				string spedResponse = null;
				try {
					// The sender passed here is this BinRanges object, not the Terminal.
					terminal.SpedPowerUpEvent(this,EventArgs.Empty);
					if (op != "get") {
						// Both prefixes are right-padded with '0' to 11 digits, so "6011" is sent
						// as "60110000000". Only a reply starting with "099" is accepted.
						if (0 != (spedResponse=terminal.sped.Request("77" + FS + op + FS + binRange.LowPrefix.PadRight(11,'0') + FS + binRange.HighPrefix.PadRight(11,'0'))).IndexOf("099")) { 
							throw new TerminalException(TerminalException.ErrorCodes.PospadError,spedResponse);
						}
					} else {
						if ((spedResponse=terminal.sped.Request("78")).IndexOf("099") != 0) { 
							throw new TerminalException(TerminalException.ErrorCodes.PospadError,spedResponse);
						}
						string[] fields = spedResponse.Split(FS);
						// Field 2 holds the count n, followed by n low/high pairs from field 3.
						// For example, n=2 reads fields 3 to 6.
						int n=int.Parse(fields[2]);
						int m=n*2;
						BinRange[] ret_binRange = new BinRange[n];
						ret = ret_binRange;
						for(int i=0;i<m;i=i+2) {
							BinRange t_range = new BinRange(fields[i+3],fields[i+4]);
							ret_binRange[i/2]=t_range;
						}
					}
				}
				finally {
					// The ready callbacks fire after every attempt, whether it succeeded or threw.
					terminal.currentTrCallback = terminal.trCallback;
					terminal.currentTerminalReady = terminal.TerminalReady;
					terminal.callTerminalReadyCallback();
				}
				return ret;
			}

			public void add(BinRange binRange) {
				op(binRange,"A");
			}
			public void delete(BinRange binRange) {
				op(binRange,"D");
			}
			public object get() {
				return op(null,"get");
			}
		}
			
		/// <summary>
		/// Dispatches on the op string: "add" and "delete" call their methods, and any other value
		/// lists the ranges.
		/// </summary>
		private object binRangeOp(BinRange binRange,BinRanges binRanges, string op) {
			object ret = null;
			if (op == "add") {
				binRanges.add(binRange);
			} else if (op == "delete") {
				binRanges.delete(binRange);
			} else {
				ret = binRanges.get();
			}
			return ret;
		}

		private BinRanges giftBinRanges;

		public void AddGiftBinRange(BinRange binRange) {
			binRangeOp(binRange,giftBinRanges,"add");
		}

		public void DeleteGiftBinRange(BinRange binRange) {
			binRangeOp(binRange,giftBinRanges,"delete");
		}

		public BinRange[] GetGiftBinRanges() {
			// Only the list operation returns a value, so the cast is always on the BinRange array
			// built by BinRanges.get.
			return (BinRange[]) binRangeOp(null,giftBinRanges,"get");
		}

		#endregion
	}
}
