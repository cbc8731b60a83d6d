using System.Collections;
using System.Security;
using System.Text;

namespace Evtedor {
	/// <summary>
	/// A gateway request: named string parameters, written as XML elements in the order of the
	/// subclass's tag list (a tag with no value is left out).
	/// </summary>
	public abstract class Transaction {
		protected Hashtable transactionParams = new Hashtable();
		private readonly string[] xmlTags;

		protected Transaction(string[] xmlTags) {
			this.xmlTags = xmlTags;
		}

		protected Transaction(Hashtable transactionParams, string[] xmlTags) : this(xmlTags) {
			foreach (DictionaryEntry entry in transactionParams) {
				this.transactionParams[entry.Key] = entry.Value;
			}
		}

		public string GetField(string name) {
			return (string) transactionParams[name];
		}

		public void SetField(string name, string value) {
			transactionParams[name] = value;
		}

		public virtual string toXML() {
			StringBuilder sb = new StringBuilder();
			foreach (string tag in xmlTags) {
				string value = (string) transactionParams[tag];
				if (value != null) {
					sb.Append("<" + tag + ">" + SecurityElement.Escape(value) + "</" + tag + ">");
				}
			}
			return sb.ToString();
		}
	}
}
