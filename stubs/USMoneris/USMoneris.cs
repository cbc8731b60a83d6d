// Stand-in for the Moneris US gateway client library (USMoneris), which no registry serves: the
// request classes 107 builds, the HTTPS post and the receipt it reads, written from those callers.
// The post goes to https://<host>/gateway_us/servlet/MpgRequest, or to the address that the setting
// MonerisGatewayAddress (app setting or environment) names, e.g. the loopback stand-in.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;

namespace USMoneris
{
    /// <summary>One gateway request: an element named after the request, its fields in order.</summary>
    public abstract class Transaction
    {
        private readonly string name;
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        private readonly List<Transaction> children = new List<Transaction>();

        protected Transaction(string name, params string[] namesAndValues)
        {
            this.name = name;
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
                Set(namesAndValues[i], namesAndValues[i + 1]);
        }

        protected void Set(string field, string value)
        {
            fields.RemoveAll(f => f.Key == field);
            fields.Add(new KeyValuePair<string, string>(field, value));
        }

        protected void Add(Transaction child)
        {
            children.RemoveAll(c => c.name == child.name);
            children.Add(child);
        }

        public string toXML()
        {
            var sb = new StringBuilder("<" + name + ">");
            foreach (var f in fields)
                if (f.Value != null) sb.Append("<" + f.Key + ">" + SecurityElement.Escape(f.Value) + "</" + f.Key + ">");
            foreach (var c in children) sb.Append(c.toXML());
            return sb.Append("</" + name + ">").ToString();
        }
    }

    public class USPurchaseCorrection : Transaction
    {
        public USPurchaseCorrection(string orderId, string txnNumber, string cryptType)
            : base("us_purchasecorrection", "order_id", orderId, "txn_number", txnNumber, "crypt_type", cryptType) { }
    }

    public class USRefund : Transaction
    {
        public USRefund(string orderId, string amount, string txnNumber, string cryptType)
            : base("us_refund", "order_id", orderId, "amount", amount, "txn_number", txnNumber, "crypt_type", cryptType) { }
    }

    public class USCompletion : Transaction
    {
        public USCompletion(string orderId, string compAmount, string txnNumber, string cryptType)
            : base("us_completion", "order_id", orderId, "comp_amount", compAmount, "txn_number", txnNumber, "crypt_type", cryptType) { }
    }

    public class USResPurchaseCC : Transaction
    {
        public USResPurchaseCC(string dataKey, string orderId, string custId, string amount, string cryptType)
            : base("us_res_purchase_cc", "data_key", dataKey, "order_id", orderId, "cust_id", custId, "amount", amount, "crypt_type", cryptType) { }
    }

    public class USResDelete : Transaction
    {
        public USResDelete(string dataKey) : base("us_res_delete", "data_key", dataKey) { }
    }

    public class USResTokenizeCC : Transaction
    {
        public USResTokenizeCC(string orderId, string txnNumber)
            : base("us_res_tokenize_cc", "order_id", orderId, "txn_number", txnNumber) { }

        public void SetCustId(string custId) { Set("cust_id", custId); }

        public void SetAvsInfo(AvsInfo avsInfo) { Add(avsInfo); }
    }

    public class AvsInfo : Transaction
    {
        public AvsInfo() : base("avs_info") { }
        public void SetAvsStreetNumber(string value) { Set("avs_street_number", value); }
        public void SetAvsStreetName(string value) { Set("avs_street_name", value); }
        public void SetAvsZipCode(string value) { Set("avs_zipcode", value); }
    }

    /// <summary>Posts one request (store id, API token and the request) and reads the receipt.</summary>
    public class HttpsPostRequest
    {
        private readonly string host, storeId, apiToken;
        private readonly Transaction transaction;

        public HttpsPostRequest(string host, string storeId, string apiToken, Transaction transaction)
        {
            this.host = host;
            this.storeId = storeId;
            this.apiToken = apiToken;
            this.transaction = transaction;
        }

        public string ToXml()
        {
            return "<?xml version=\"1.0\"?><request><store_id>" + SecurityElement.Escape(storeId) + "</store_id><api_token>"
                + SecurityElement.Escape(apiToken) + "</api_token>" + transaction.toXML() + "</request>";
        }

        public Receipt GetReceipt()
        {
            string address = ConfigurationManager.AppSettings["MonerisGatewayAddress"]
                ?? Environment.GetEnvironmentVariable("MonerisGatewayAddress") ?? "https://" + host + ":443";
            var request = (HttpWebRequest)WebRequest.Create(address + "/gateway_us/servlet/MpgRequest");
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            byte[] body = Encoding.UTF8.GetBytes(ToXml());
            using (var stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return new Receipt(reader.ReadToEnd());
        }
    }

    /// <summary>The gateway's &lt;response&gt;&lt;receipt&gt;: each getter reads its element, null when absent.</summary>
    public class Receipt
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private readonly Dictionary<string, string> resData = new Dictionary<string, string>();

        public Receipt(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlNode receipt = doc.SelectSingleNode("//receipt") ?? doc.DocumentElement;
            foreach (XmlNode node in receipt.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element) continue;
                if (node.Name == "ResolveData")
                    foreach (XmlNode d in node.ChildNodes) resData[d.Name] = d.InnerText;
                else
                    values[node.Name] = node.InnerText;
            }
        }

        private string V(string name) { return values.TryGetValue(name, out var v) ? v : null; }
        private string R(string name) { return resData.TryGetValue(name, out var v) ? v : null; }

        public string GetAuthCode() { return V("AuthCode"); }
        public string GetAvsResultCode() { return V("AvsResultCode"); }
        public string GetBankTotals() { return V("BankTotals"); }
        public string GetCardLevelResult() { return V("CardLevelResult"); }
        public string GetCardType() { return V("CardType"); }
        public string GetCavvResultCode() { return V("CavvResultCode"); }
        public string GetComplete() { return V("Complete"); }
        public string GetCorporateCard() { return V("CorporateCard"); }
        public string GetCvdResultCode() { return V("CvdResultCode"); }
        public string GetDataKey() { return V("DataKey"); }
        public string[] GetDataKeys() { return V("DataKey") == null ? new string[0] : new[] { V("DataKey") }; }
        public string GetISO() { return V("ISO"); }
        public string GetMaskedPan() { return V("MaskedPan"); }
        public string GetMessage() { return V("Message"); }
        public string GetNextRecurDate() { return V("NextRecurDate"); }
        public string GetPaymentType() { return V("PaymentType"); }
        public string GetReceiptId() { return V("ReceiptId"); }
        public string GetRecurEndDate() { return V("RecurEndDate"); }
        public string GetRecurSuccess() { return V("RecurSuccess"); }
        public string GetRecurUpdateSuccess() { return V("RecurUpdateSuccess"); }
        public string GetReferenceNum() { return V("ReferenceNum"); }
        public string GetResSuccess() { return V("ResSuccess"); }
        public string GetResponseCode() { return V("ResponseCode"); }
        public string GetStatusCode() { return V("StatusCode"); }
        public string GetStatusMessage() { return V("StatusMessage"); }
        public string[] GetTerminalIDs() { return V("TerminalIDs") == null ? new string[0] : V("TerminalIDs").Split(','); }
        public string GetTicket() { return V("Ticket"); }
        public string GetTimedOut() { return V("TimedOut"); }
        public string GetTransAmount() { return V("TransAmount"); }
        public string GetTransDate() { return V("TransDate"); }
        public string GetTransTime() { return V("TransTime"); }
        public string GetTransType() { return V("TransType"); }
        public string GetTxnNumber() { return V("TransID"); }
        public string GetResDataAccountNum() { return R("account_num"); }
        public string GetResDataAccountType() { return R("account_type"); }
        public string GetResDataAvsStreetName() { return R("avs_street_name"); }
        public string GetResDataAvsStreetNumber() { return R("avs_street_number"); }
        public string GetResDataAvsZipcode() { return R("avs_zipcode"); }
        public string GetResDataCheckNum() { return R("check_num"); }
        public string GetResDataCryptType() { return R("crypt_type"); }
        public string GetResDataCustAddress1() { return R("cust_address1"); }
        public string GetResDataCustAddress2() { return R("cust_address2"); }
        public string GetResDataCustCity() { return R("cust_city"); }
        public string GetResDataCustFirstName() { return R("cust_first_name"); }
        public string GetResDataCustId() { return R("cust_id"); }
        public string GetResDataCustLastName() { return R("cust_last_name"); }
        public string GetResDataCustState() { return R("cust_state"); }
        public string GetResDataCustZip() { return R("cust_zip"); }
        public string GetResDataDataKey() { return R("data_key") ?? V("DataKey"); }
        public string GetResDataEmail() { return R("email"); }
        public string GetResDataExpdate() { return R("expdate"); }
        public string GetResDataMaskedAccountNum() { return R("masked_account_num"); }
        public string GetResDataMaskedPan() { return R("masked_pan"); }
        public string GetResDataNote() { return R("note"); }
        public string GetResDataPAccountNumber() { return R("presentation_account_number"); }
        public string GetResDataPan() { return R("pan"); }
        public string GetResDataPhone() { return R("phone"); }
        public string GetResDataPresentationType() { return R("presentation_type"); }
        public string GetResDataRoutingNum() { return R("routing_num"); }
        public string GetResDataSec() { return R("sec"); }
    }
}
