using System;
using System.Collections;

namespace Evtedor {
	/// <summary>
	/// A failed terminal or gateway step, with its error code and, where the gateway answered, the
	/// receipt map built so far.
	/// </summary>
	public class TerminalException : Exception {
		public enum ErrorCodes {
			Success             = 0,
			NoError             = Success,
			UnknownError        = 1,
			BadSwipe            = 2,
			Cancelled           = 3,
			NoSped              = 4,
			SpedAlreadyAttached = 5,
			Unverified          = 6,
			NoSessionKeys       = 7,
			HostNotOk           = 8,
			BadRequest          = 9,
			ResponseNotVerified = 10,
			NetworkError        = 11,
			CardTypeMismatch    = 12,
			HostError           = 13,
			PospadError         = 14,
			PosServerError      = 15
		}

		private readonly ErrorCodes  errorCode;
		private readonly string      errorMessage;
		private readonly IDictionary receiptMap;

		public TerminalException(ErrorCodes errorCode) : this(errorCode, GetErrorMessage(errorCode)) {}

		public TerminalException(ErrorCodes errorCode, string detail) : base(GetErrorMessage(errorCode) + (detail != null && detail != GetErrorMessage(errorCode) ? ": " + detail : "")) {
			this.errorCode    = errorCode;
			this.errorMessage = Message;
		}

		public TerminalException(ErrorCodes errorCode, IDictionary receiptMap) : this(errorCode) {
			this.receiptMap = receiptMap;
		}

		public ErrorCodes  ErrorCode    { get { return errorCode; } }
		public string      ErrorMessage { get { return errorMessage; } }
		public IDictionary ReceiptMap   { get { return receiptMap; } }

		public static string GetErrorMessage(ErrorCodes code) {
			switch (code) {
				case ErrorCodes.Success:             return "Success";
				case ErrorCodes.BadSwipe:            return "Bad card swipe";
				case ErrorCodes.Cancelled:           return "Transaction cancelled";
				case ErrorCodes.NoSped:              return "PIN pad not connected";
				case ErrorCodes.SpedAlreadyAttached: return "PIN pad already attached";
				case ErrorCodes.Unverified:          return "Unverified";
				case ErrorCodes.NoSessionKeys:       return "No session keys, initialize the PIN pad";
				case ErrorCodes.HostNotOk:           return "Host not OK";
				case ErrorCodes.BadRequest:          return "Bad request";
				case ErrorCodes.ResponseNotVerified: return "Response not verified";
				case ErrorCodes.NetworkError:        return "Network error";
				case ErrorCodes.CardTypeMismatch:    return "Card type mismatch";
				case ErrorCodes.HostError:           return "Host error";
				case ErrorCodes.PospadError:         return "PIN pad error";
				case ErrorCodes.PosServerError:      return "POS server error";
				default:                             return "Unknown error";
			}
		}
	}
}
