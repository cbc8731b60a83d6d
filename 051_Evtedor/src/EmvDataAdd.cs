/*
 * Builds an emvdata_add request that carries EMV chip data for an order and transaction number.
 * The caller sets the write-only properties, and each setter adds one entry to transactionParams
 * under a key from xmlTags. toXML then wraps the base class's XML for those entries in an
 * emvdata_add element.
 */
using System;
using System.Xml.Serialization;
using System.Text;

namespace Evtedor {
  /// <summary>
  /// Summary description for EmvDataAdd.
  /// </summary>
  public class EmvDataAdd : Transaction {
		
    /// <summary>
    /// Each of the 15 keys here is added by exactly one of the 15 setters below.
    /// </summary>
    private static string[] xmlTags = {"order_id", "txn_number", "app_preferred_name", "app_label", "card_plan", "aid", "pan_entry", "arqc", "tvr_arqc", "tcacc", "tvr_tcacc", "cvm_indicator", "service_code", "tsi", "completion_data"};
    
    public EmvDataAdd() : base(xmlTags) {
    }
    
    /// <summary>
    /// Values can only be set, never read back through this class.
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
		
    public string AppPreferredName {
      set {
	transactionParams.Add("app_preferred_name", value);
      }
    }
		
    public string AppLabel {
      set {
	transactionParams.Add("app_label", value);
      }
    }
		
    public string CardPlan {
      set {
	transactionParams.Add("card_plan", value);
      }
    }
		
    public string Aid {
      set {
	transactionParams.Add("aid", value);
      }
    }
		
    public string PanEntry {
      set {
	transactionParams.Add("pan_entry", value);
      }
    }
		
    public string ARQC {
      set {
	transactionParams.Add("arqc", value);
      }
    }
		
    public string TvrARQC {
      set {
	transactionParams.Add("tvr_arqc", value);
      }
    }
		
    public string TCACC {
      set {
	transactionParams.Add("tcacc", value);
      }
    }
		
    public string TvrTCACC {
      set {
	transactionParams.Add("tvr_tcacc", value);
      }
    }
		
    public string CvmIndicator {
      set {
	transactionParams.Add("cvm_indicator", value);
      }
    }
		
    public string ServiceCode {
      set {
	transactionParams.Add("service_code", value);
      }
    }

    /// <summary>
    /// Only real data is recorded. Null, an empty string or whitespace alone such as two spaces
    /// adds no completion_data entry. The other setters add whatever they are given.
    /// </summary>
    public string CompletionData {
      set {
	if (value != null && value.Trim() != "") {
	  transactionParams.Add("completion_data", value);
	}
      }
    }
    
    public string TSI {
      set {
	transactionParams.Add("tsi", value);
      }
    }

    public override string toXML() {
      StringBuilder sb = new StringBuilder();
      sb.Append("<emvdata_add>");
      sb.Append(base.toXML());
      sb.Append("</emvdata_add>");
      return sb.ToString();
    }

  }
}
