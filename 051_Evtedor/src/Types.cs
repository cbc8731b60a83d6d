using System;

namespace Evtedor {
	/// <summary>Language of the PIN pad prompts.</summary>
	public enum Language {
		English = 0,
		French  = 1
	}

	/// <summary>How the PIN pad asks for a tip; the pad's tip option is the value plus 2.</summary>
	public enum TipType {
		Choice  = 0,
		Percent = 1
	}

	/// <summary>File format of a captured signature: RAW points ("T") or a picture ("P").</summary>
	public enum SignatureCaptureFileFormat {
		RAW = 0,
		PCX = 1
	}

	/// <summary>Kind of transaction handed to the background runner; the transaction code decides the rest.</summary>
	public enum TransactionType {
		Unknown = 0
	}

	/// <summary>Transaction codes of the PIN pad protocol, as a receipt reports them.</summary>
	public enum TransCode {
		Unknown,
		Purchase,
		Preauth,
		PreauthCompletion,
		ForcePost,
		Refund,
		PurchaseCorrection,
		BatchClose,
		Initialization
	}

	/// <summary>Control characters of the PIN pad's serial framing.</summary>
	public static class Ascii {
		public const char STX = (char) 0x02;
		public const char ETX = (char) 0x03;
		public const char EOT = (char) 0x04;
		public const char ACK = (char) 0x06;
		public const char NAK = (char) 0x15;
		public const char CAN = (char) 0x18;
		public const char FS  = (char) 0x1C;
	}

	/// <summary>Hands a gateway request (XML) to another sender instead of HTTPS and returns its reply.</summary>
	public delegate string TSSpedRequestHandler(string requestXml);

	/// <summary>Receives the PIN pad's traffic for logging.</summary>
	public delegate void PinpadLogHandler(string str);

	/// <summary>A gift card BIN range kept on the PIN pad.</summary>
	public class BinRange {
		private string lowPrefix;
		private string highPrefix;

		public BinRange(string lowPrefix, string highPrefix) {
			this.lowPrefix  = lowPrefix;
			this.highPrefix = highPrefix;
		}

		public string LowPrefix  { get { return lowPrefix; }  set { lowPrefix = value; } }
		public string HighPrefix { get { return highPrefix; } set { highPrefix = value; } }
	}

	/// <summary>The PIN pad is not attached or does not answer.</summary>
	public class SpedNotConnectedException : Exception {
		public SpedNotConnectedException(string msg) : base(msg) {}
	}

	/// <summary>A message is not a well-formed SPDH message.</summary>
	public class BadSpdhException : Exception {
		public BadSpdhException(string msg) : base(msg) {}
	}

	/// <summary>COM view of the terminal.</summary>
	public interface ITerminal {
		string SpedCommPort { get; set; }
		string Host { get; set; }
		string StoreId { get; set; }
		string ApiToken { get; set; }
		string EcrId { get; set; }
		void Initialize();
		void KeyExchange();
		void Cancel();
		void Close();
		string SpedRetrieveSerialNumber();
	}

	/// <summary>COM events of the terminal, named by Terminal's ComSourceInterfaces.</summary>
	public interface ITerminalEvents {
		void SpedDisplay(string str);
		void SpedPowerUp();
		void ReceiptReady(TerminalReceipt termReceipt);
		void TerminalReady();
	}
}
