/*
 * Builds a card_present request from SPDH data. Each constructor fills transactionParams under
 * keys listed in xmlTags, and toXML wraps the base class's XML for those values in a card_present
 * element. HttpsPipe.toXML then places the result inside a request element after the store id and
 * API token.
 */
using System.Xml.Serialization;
using System.Text;
using System.Collections;

namespace Evtedor {
  /// <summary>
  /// Summary description for CardPresent.
  /// </summary>
  public class CardPresent : Transaction {
		
    private static string[] xmlTags = {"spdh", "card_type", "is_pospad", "order_id", "txn_number", "cust_id", "is_reseq", "is_retry", "ecom"};

    public CardPresent(Hashtable cardPresent) : base(cardPresent, xmlTags) {
    }
    
    /// <summary>
    /// Passes null as card_type, so the entry is still added but holds no value.
    /// </summary>
    public CardPresent(string spdh) : this(spdh, null) {
    }

    /// <summary>
    /// Both spdh constructors add is_pospad as true; the Hashtable constructor passes its table to
    /// the base and sets nothing here.
    /// </summary>
    public CardPresent(string spdh, string card_type) : base(xmlTags) {
      transactionParams.Add("spdh", spdh);
      transactionParams.Add("card_type", card_type);
      transactionParams.Add("is_pospad", "true");
    }

    public CardPresent(string spdh, string card_type, string order_id, string txn_number, string cust_id, bool is_reseq) : base(xmlTags) {
      transactionParams.Add("spdh", spdh);
      transactionParams.Add("card_type", card_type);
      transactionParams.Add("is_pospad", "true");
      transactionParams.Add("order_id", order_id);
      transactionParams.Add("txn_number", txn_number);
      transactionParams.Add("cust_id", cust_id);
      // The flag is stored as the text true or false rather than as a bool.
      transactionParams.Add("is_reseq", is_reseq ? "true" : "false");
    }
      

    public override string toXML() {
      StringBuilder sb = new StringBuilder();
      sb.Append("<card_present>");
      sb.Append(base.toXML());
      sb.Append("</card_present>");
      return sb.ToString();
    }
  }
}
