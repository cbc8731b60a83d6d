using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Xml;

namespace Evtedor {
	/// <summary>
	/// The gateway's answer (&lt;response&gt;&lt;receipt&gt;...), read element by element. The SPDH
	/// message's control characters arrive as the printable markers HttpsPipe puts in their place
	/// and are restored when the message is read.
	/// </summary>
	public class Receipt {
		private readonly Hashtable values = new Hashtable();

		public Receipt() {}

		public Receipt(Stream xml) {
			XmlDocument doc = new XmlDocument();
			doc.Load(xml);
			XmlNode receipt = doc.SelectSingleNode("//receipt") ?? doc.DocumentElement;
			foreach (XmlNode node in receipt.ChildNodes) {
				if (node.NodeType == XmlNodeType.Element) {
					values[node.Name] = node.InnerText;
				}
			}
		}

		/// <summary>An empty receipt map with the keys every caller reads.</summary>
		public static IDictionary GenReceiptMap() {
			IDictionary map = new ListDictionary();
			map["SpedResponse"] = "";
			return map;
		}

		private string Get(string name) {
			return (string) values[name];
		}

		private static string Restore(string s) {
			if (s == null) { return null; }
			return s.Replace("__", HttpsPipe.fidCharStr).Replace("%%", HttpsPipe.subfidCharStr)
				.Replace("--", HttpsPipe.didCharStr).Replace("##", HttpsPipe.etxCharStr);
		}

		public string GetReceiptId()         { return Get("ReceiptId"); }
		public string GetReferenceNum()      { return Get("ReferenceNum"); }
		public string GetResponseCode()      { return Get("ResponseCode"); }
		public string GetISO()               { return Get("ISO"); }
		public string GetAuthCode()          { return Get("AuthCode"); }
		public string GetTransTime()         { return Get("TransTime"); }
		public string GetTransDate()         { return Get("TransDate"); }
		public string GetTransType()         { return Get("TransType"); }
		public string GetComplete()          { return Get("Complete"); }
		public string GetTransAmount()       { return Get("TransAmount"); }
		public string GetCardType()          { return Get("CardType"); }
		public string GetTxnNumber()         { return Get("TransID"); }
		public string GetErrorCode()         { return Get("ErrorCode"); }
		public string GetMessage()           { return Restore(Get("Message")); }
		public string GetEmvCompletionData() { return Get("CompletionData"); }
		public string GetServiceCode()       { return Get("ServiceCode"); }
		public string GetPan()               { return Get("Pan"); }
		public string GetExpDate()           { return Get("ExpDate"); }
		public string GetPanEntry()          { return Get("PanEntry"); }
	}
}
