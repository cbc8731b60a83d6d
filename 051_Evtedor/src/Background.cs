using System;
using System.Threading;

namespace Evtedor {
	/// <summary>
	/// Runs one terminal job on its own thread, one job at a time per terminal; the result comes
	/// back through the receipt callback (the terminal's do-nothing handler when the caller gives
	/// none, so that ReceiptReady still fires) and the ready callback.
	/// </summary>
	internal abstract class Background {
		protected readonly Terminal terminal;
		protected readonly ReceiptReadyHandler receiptCallback;

		protected Background(Terminal terminal, ReceiptReadyHandler receiptCallback) {
			this.terminal        = terminal;
			this.receiptCallback = receiptCallback ?? new ReceiptReadyHandler(terminal.DummyReceiptHandler);
		}

		protected void Start() {
			new Thread(() => {
				lock (terminal) {
					try {
						Run();
					} catch (Exception e) {
						terminal.pinpad_log_Func("Terminal job failed: " + e);
					}
				}
			}) { IsBackground = true, Name = GetType().Name }.Start();
		}

		protected abstract void Run();
	}

	internal class TransactionBackground : Background {
		private readonly string orderId, txnNo, amount, ccNum, ccExp, track2, tcode, custId, ecom, cardType,
			authCode, echoData, safMode, cashBackAmount, debitSurchargeAmount, creditSurchargeAmount,
			avsAddress, avsZipCode, customerIdNumber, taxAmount;
		private readonly TransactionType txnType;

		public TransactionBackground(Terminal terminal, string orderId, string txnNo, string amount, string ccNum,
			string ccExp, string track2, TransactionType txnType, string tcode, string custId, string ecom,
			string cardType, string authCode, string echoData, string safMode, string cashBackAmount,
			string debitSurchargeAmount, string creditSurchargeAmount, string avsAddress, string avsZipCode,
			string customerIdNumber, string taxAmount, ReceiptReadyHandler receiptCallback) : base(terminal, receiptCallback) {
			this.orderId = orderId; this.txnNo = txnNo; this.amount = amount; this.ccNum = ccNum; this.ccExp = ccExp;
			this.track2 = track2; this.txnType = txnType; this.tcode = tcode; this.custId = custId; this.ecom = ecom;
			this.cardType = cardType; this.authCode = authCode; this.echoData = echoData; this.safMode = safMode;
			this.cashBackAmount = cashBackAmount; this.debitSurchargeAmount = debitSurchargeAmount;
			this.creditSurchargeAmount = creditSurchargeAmount; this.avsAddress = avsAddress; this.avsZipCode = avsZipCode;
			this.customerIdNumber = customerIdNumber; this.taxAmount = taxAmount;
			Start();
		}

		protected override void Run() {
			if (tcode == "90") {
				terminal.DoInitialization(receiptCallback);
			} else if (tcode == "65") {
				terminal.DoBatchClose(receiptCallback);
			} else {
				terminal.DoTransaction(orderId, txnNo, amount, ccNum, ccExp, track2, txnType, tcode, custId, ecom, cardType,
					authCode, echoData, safMode, cashBackAmount, debitSurchargeAmount, creditSurchargeAmount,
					avsAddress, avsZipCode, customerIdNumber, taxAmount, receiptCallback);
			}
		}
	}

	internal class MCEmvDataBackground : Background {
		public MCEmvDataBackground(Terminal terminal, ReceiptReadyHandler receiptCallback) : base(terminal, receiptCallback) { Start(); }
		protected override void Run() { terminal.DoMCEmvData(receiptCallback); }
	}

	internal class SpedReadTrack2Background : Background {
		public SpedReadTrack2Background(Terminal terminal, ReceiptReadyHandler receiptCallback) : base(terminal, receiptCallback) { Start(); }
		protected override void Run() { terminal.DoSpedReadTrack2(receiptCallback); }
	}

	internal class SignatureCaptureBackground : Background {
		private readonly SignatureCaptureFileFormat format;
		public SignatureCaptureBackground(Terminal terminal, ReceiptReadyHandler receiptCallback)
			: this(terminal, terminal.SignatureCaptureFileFormat, receiptCallback) {}
		public SignatureCaptureBackground(Terminal terminal, SignatureCaptureFileFormat format, ReceiptReadyHandler receiptCallback) : base(terminal, receiptCallback) {
			this.format = format;
			Start();
		}
		protected override void Run() { terminal.DoSignatureCapture(format, receiptCallback); }
	}

	internal class SafAdminBackground : Background {
		private readonly string tcode, orderId;
		public SafAdminBackground(Terminal terminal, string tcode, string orderId, ReceiptReadyHandler receiptCallback) : base(terminal, receiptCallback) {
			this.tcode = tcode; this.orderId = orderId;
			Start();
		}
		protected override void Run() { terminal.DoSafAdmin(tcode, orderId, receiptCallback); }
	}

	internal class SpedDisplayPromptBackground : Background {
		private readonly string msgKey;
		private readonly Language lang;
		public SpedDisplayPromptBackground(Terminal terminal, string msgKey, Language lang) : base(terminal, null) {
			this.msgKey = msgKey; this.lang = lang;
			Start();
		}
		protected override void Run() { terminal.DoSpedDisplayPrompt(msgKey, lang); }
	}
}
