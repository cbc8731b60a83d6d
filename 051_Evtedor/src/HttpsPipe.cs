using System;
using System.Net;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Text;
using System.Collections;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace Evtedor {
  /// <summary>
  /// This is the object that controls the dealings with the gateway
  /// </summary>
  public class HttpsPipe {

    /// <summary>
    /// The host tables are built on first use and must share the same keys, because Send checks
    /// only Protocols before it indexes Ports and Webapps.
    /// </summary>
    private static IDictionary protocols = null;
    private static IDictionary webapps   = null;
    private static IDictionary ports     = null;
    /// <summary>
    /// These separator control characters in the reply are replaced with printable pairs before the
    /// receipt is parsed.
    /// </summary>
    private static char[] fidCharArr    = new char[] {'\x1C'};
    private static char[] didCharArr    = new char[] {'\x1D'};
    private static char[] subfidCharArr = new char[] {'\x1E'};
    private static char[] etxCharArr    = new char[] {'\x03'};
    public static string fidCharStr     = new String(fidCharArr);
    public static string subfidCharStr  = new String(subfidCharArr);
    public static string didCharStr     = new String(didCharArr);
    public static string etxCharStr     = new String(etxCharArr);

    private static IDictionary Protocols {
      get {
	if (protocols == null) {
	  protocols = new System.Collections.Generic.Dictionary<string, string>();
	  protocols["esqa.moneris.com"] = "https";
	  protocols["www3.moneris.com"] = "https";
	  protocols["esweb.corp.moneris.com"] = "http";
	  protocols["esplusqa.moneris.com"] = "https";
	  protocols["esplus.moneris.com"] = "https";
	}
	return protocols;
      }
    }
    private static IDictionary Webapps {
      get {
	if (webapps == null) {
	  webapps = new System.Collections.Generic.Dictionary<string, string>();
	  webapps["esqa.moneris.com"] = "gateway2";
	  webapps["www3.moneris.com"] = "gateway2";
	  webapps["esweb.corp.moneris.com"] = "gateway2";
	  webapps["esplusqa.moneris.com"] = "gateway_us";
	  webapps["esplus.moneris.com"] = "gateway_us";
	}
	return webapps;
      }
    }
    private static IDictionary Ports {
      get {
	if (ports == null) {
	  ports = new System.Collections.Generic.Dictionary<string, string>();
	  ports["esqa.moneris.com"] = "443";
	  ports["www3.moneris.com"] = "443";
	  ports["esweb.corp.moneris.com"] = "8080";
	  ports["esplusqa.moneris.com"] = "443";
	  ports["esplus.moneris.com"] = "443";
	}
	return ports;
      }
    }

    /// <summary>
    /// Send the transaction, stuff it, send it, and return with the receipt formated.
    /// </summary>
    /// <returns>The receipt after the transaction has been carried out</returns>
    public static Receipt Send(Terminal theTerminal, string host, string storeId, string apiToken, Transaction transaction) {
      Receipt receipt = null;

      string str          = null;
      HttpWebResponse http_response = null;
      Stream request_stream  = null;
      Stream response_stream = null;
      StreamReader reader    = null;      
      try {
        // When a request handler is set, the request goes through it instead of HTTPS, and the
        // host is not checked.
        if (theTerminal.TSSpedRequest != null) {
          str = theTerminal.TSSpedRequest(toXML(storeId, apiToken, transaction));
        } else {
          // An unknown host is rejected before any URL is built; the catch below turns this into a
          // NetworkError.
          if (!Protocols.Contains(host)) {
            throw new Exception("Bad host parameter");
          }

          // The setting MonerisGatewayAddress (app setting, or the environment) points the known
          // gateway hosts at another address, e.g. a stand-in on this machine.
          string gateway = System.Configuration.ConfigurationManager.AppSettings["MonerisGatewayAddress"]
            ?? Environment.GetEnvironmentVariable("MonerisGatewayAddress");
          string url = (gateway ?? Protocols[host] + "://" + host + ":" + Ports[host]) + "/" + Webapps[host] + "/servlet/MpgRequest";
	
          HttpWebRequest http_request = null;

          byte[] byteBuff = null;

          // The body is ASCII encoded, so any non-ASCII character in the XML becomes '?'.
          byteBuff = Encoding.ASCII.GetBytes(toXML(storeId, apiToken, transaction));
      
          http_request = (HttpWebRequest)WebRequest.Create(url);
          http_request.AllowWriteStreamBuffering = true;
          http_request.Method = "POST";
          http_request.ContentType = "application/x-www-form-urlencoded";

	  string sysVer = RuntimeEnvironment.GetSystemVersion();
	  http_request.UserAgent = "<.NET API Pospad 2.2.0.1 CLR " + sysVer + ">"
	    + "<U2FsdGVkX18dd7YrheSs4pL2OYbuXNur4K7c2NwMkoyH7cE8FUnrVbWUSZxZXVeCZ9Ec/TZa93aiPAOx49z2jrnoBcSvEBUgv624ugUjT/WGLBoNzaYZWFJJDAdFW3EsbLHL6ovSESXOCKl4AgwV3WPDhSkLijy1aRUPCCkYOl>"
	    + "<-aes-256-cbc>"
	    + "<kwdikos>";

          request_stream = http_request.GetRequestStream();
          request_stream.Write(byteBuff, 0, byteBuff.Length);
          // The request stream is closed before GetResponse so the body is complete when the
          // response is read.
          request_stream.Close();

          http_response = (HttpWebResponse)http_request.GetResponse();

          response_stream = http_response.GetResponseStream();

          reader = new StreamReader(response_stream);

          str = reader.ReadToEnd();
        }

        // Each control character becomes a two-character marker, for example 0x1C becomes "__".
        // The order does not matter because no marker holds a control character.
        str = str.Replace(fidCharStr, "__");
        str = str.Replace(subfidCharStr, "%%");
        str = str.Replace(didCharStr, "--");
        str = str.Replace(etxCharStr, "##");
        MemoryStream memory = new MemoryStream(Encoding.ASCII.GetBytes(str));
      
        receipt = new Receipt(memory);
      } catch {
	throw new TerminalException(TerminalException.ErrorCodes.NetworkError);
      } finally {
	// Only the HTTPS path opens these objects. Each close has its own guard because any of them
	// may still be null if the request failed early.
	if (theTerminal.TSSpedRequest == null) {
	  try {
	    reader.Close();
	  } catch {}
	  try {
	    response_stream.Close();
	  } catch {}
	  try {
	    http_response.Close();
	  } catch {}
	}
      }
      
      return receipt;
    }
    
    /// <summary>
    /// Get the receipt created with the open transaction.
    /// </summary>
    /// <returns>A map with the data fields in a useable format.
    /// Here are the keys:
    /// 	"Complete":
    /// 		true if the transaction completed with out comm error.
    /// 		Use the keys below if this is true.
    /// 		If false then use the contents of the ErrorCode key.
    /// 	"ErrorCode":
    /// 		The error code of the receipt.
    /// 	"TT":
    /// 		The transaction type, "Purchase", "PreAuth", etc.
    /// 	"RN":
    /// 		The reference number of the transaction.
    /// 	"RS":
    ///    		Result of the transaction.
    /// 	"IS":
    /// 		ISO response code of the transaction.
    ///     "HM":
    ///     		Highest Risk Fraud Code - One indicator of highest risk fraud code.
    ///     "OI":
    ///     		Here is a unique Id to identify a transaction.
    ///     "TD":
    ///     		Transaction Date.
    ///     "TI":
    ///     		Transaction Time.
    ///     "AM":
    ///     		Transaction amount.
    ///     "TN":
    ///     		Transaction Number. For On Line and off line debit this is the number that is 
    ///     		used to reference this transaction.
    ///     "CT":
    ///     		Card Type. 
    ///     	"CI":
    ///     		Location in the card that is the starting point of the 
    ///     		track data that is sent to the issuing financial institution.
    ///     "F4":
    ///     		Account number field of the spdh message followed by the card type.
    ///     "AC":
    ///     		Authorization Code - used for off line storage and forwarding by the merchant.
    /// 	"AT":
    /// 		Application Type - Chip Card Software Application Codes.
    /// 	"EC":
    /// 		Exception Code - Exception procedure if error on transaction.
    /// 	"LA":
    /// 		Track 2 data present in Chip Card Transaction
    ///     "spdh":
    ///     	The entire spdh receipt, here if you need to refer to the receipt and get
    ///     	the data differently for some reason.
    ///     "SpedResponse", "EmvCompletionData", "service_code":
    ///     	Always empty.
    ///     "GatewayReceipt":
    ///     	The receipt itself.
    /// </returns>
    public static IDictionary CreateReceiptMap(Receipt receipt) {
      
      // ListDictionary keeps the keys in the order they are inserted below.
      IDictionary result = new System.Collections.Specialized.ListDictionary();

      // Error code "1" is reported as a card type mismatch before the spdh message is parsed.
      if (receipt.GetErrorCode() == "1") {
	throw new TerminalException(TerminalException.ErrorCodes.CardTypeMismatch);
      }

      Base24SpdhMsg theSpdhMsg = null;

      // Any parse failure becomes BadSpdhException, so callers see one exception type for a
      // malformed message.
      try {
        theSpdhMsg = new Base24SpdhMsg(receipt.GetMessage());
      } catch (Exception) {
        throw new BadSpdhException("Receipt message is not spdh!");
      }
      
      theSpdhMsg.GetSpdhField("TRANSACTION CODE");

      result["RS"] = receipt.GetResponseCode();
      result["OI"] = receipt.GetReceiptId();
      result["AC"] = receipt.GetAuthCode();
      result["CI"] = theSpdhMsg.GetFid("9");
      result["TN"] = receipt.GetTxnNumber();
      // A card type with a value is trimmed and a null one stays null. CT and F4 both use that
      // result.
      string type = receipt.GetCardType();
      if (type != null) {
	type = type.Trim();
      }
      result["CT"] = type;
      result["F4"] = GetFirst4Last4(theSpdhMsg.GetFid("q"), type);
      result["HM"] = theSpdhMsg.GetFid("g");
      result["TT"] = receipt.GetTransType();
      result["AT"] = theSpdhMsg.GetFid("D");
      result["TD"] = receipt.GetTransDate();    
      result["TI"] = receipt.GetTransTime();
      result["RN"] = receipt.GetReferenceNum();
      result["IS"] = receipt.GetISO();
      result["AM"] = receipt.GetTransAmount();
      result["LA"] = theSpdhMsg.GetFid("U");
      result["EC"] = theSpdhMsg.GetFid("e");
      result["spdh"] = theSpdhMsg.ToString();
      result["Complete"] = receipt.GetComplete();
      result["ErrorCode"] = receipt.GetErrorCode();
           
      // These keys are always present, so callers can read them without checking, but they always
      // hold "".
      result["EmvCompletionData"] = "";
      
      result["service_code"] = "";
      
      result["SpedResponse"] = "";
      
      result["GatewayReceipt"] = receipt;

      return result;
    }

    /// <summary>
    /// Returns pan followed by type. Concatenation treats a null part as empty, so "1234" and "V"
    /// give "1234V", and two nulls give "" rather than null.
    /// </summary>
    private static string GetFirst4Last4(string pan, string type) {
      return pan + type;
    }

    /// <summary>
    /// The values are inserted as they are, with no escaping, so storeId, apiToken and the
    /// transaction XML must already be valid XML text.
    /// </summary>
    public static string toXML(string storeId, string apiToken, Transaction transaction) {
      string xml = "<?xml version=\"1.0\"?>";
      xml += "<request>";
      xml += "<store_id>" + storeId + "</store_id>";
      xml += "<api_token>" + apiToken + "</api_token>";
      xml += transaction.toXML();
      xml += "</request>";
      
      StringBuilder xmlBuf = new StringBuilder(xml);

      return xmlBuf.ToString();
    }

  }
}
