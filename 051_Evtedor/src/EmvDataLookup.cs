/*
 * Builds an emvdata_lookup request for an order id and transaction number. Values set through the
 * properties go into transactionParams, and toXML wraps the base XML in an emvdata_lookup element.
 */
using System.Xml.Serialization;
using System.Text;

namespace Evtedor {
  /// <summary>
  /// Summary description for EmvDataLookup.
  /// </summary>
  public class EmvDataLookup : Transaction {
		
    private static string[] xmlTags = {"order_id", "txn_number"};
    
    public EmvDataLookup() : base(xmlTags) {
    }
    
    /// <summary>
    /// This property is write-only; each set adds the order_id entry.
    /// </summary>
    public string OrderId {
      set {
        transactionParams.Add("order_id", value);
      }
    }
		
    public string TransactionNo {
      set {
	transactionParams.Add("txn_number", value);
      }
    }

    public override string toXML() {
      StringBuilder sb = new StringBuilder();
      sb.Append("<emvdata_lookup>");
      sb.Append(base.toXML());
      sb.Append("</emvdata_lookup>");
      return sb.ToString();
    }

  }
}
