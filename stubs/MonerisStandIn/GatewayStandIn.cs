// Loopback stand-in for the Moneris gateway (POST .../servlet/MpgRequest, XML): PIN pad exchanges
// (card_present with an SPDH message, key exchange "90"), EMV data add and lookup, and the US
// requests (purchase correction, refund, completion, vault tokenize, vault purchase, vault delete).
// It keeps what it is sent (transactions, EMV data, vault keys) and answers from it; every payment
// is declined unless Approve is set, which only a test's own call or the "approve" start argument
// does. Requests without a store id and API token are refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace MonerisStandIn
{
    public sealed class GatewayStandIn : IDisposable
    {
        private class Txn
        {
            public string OrderId, TxnNumber, TransType, Pan, ExpDate, CardType, PanEntry, ServiceCode, CustId;
            public decimal Amount, Refunded;
            public bool Approved, Voided, Completed;
            public Dictionary<string, string> Emv = new Dictionary<string, string>();
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly List<Txn> txns = new List<Txn>();
        private readonly Dictionary<string, Txn> vault = new Dictionary<string, Txn>();
        private int nextTxn = 100001;
        private readonly Random random = new Random();

        /// <summary>Payments are declined unless this is set.</summary>
        public bool Approve { get; set; }
        public int Port { get; }
        public string Address => "http://127.0.0.1:" + Port;

        public GatewayStandIn(int port)
        {
            Port = port;
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose() => listener.Close();

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch { return; }
                string reply;
                try
                {
                    string body = new StreamReader(context.Request.InputStream, Encoding.ASCII).ReadToEnd();
                    // The SPDH message arrives with its control characters as they are, which XML
                    // does not allow: they are carried through the parse as private-use characters.
                    var xml = new StringBuilder();
                    foreach (char c in body.Substring(body.IndexOf("<request", StringComparison.Ordinal)))
                        xml.Append(c < 0x20 && c != '\t' && c != '\r' && c != '\n' ? (char)(0xE000 + c) : c);
                    lock (txns) reply = Answer(XElement.Parse(xml.ToString()));
                }
                catch (Exception e)
                {
                    reply = Receipt(new Dictionary<string, string> { ["Message"] = "Bad request: " + e.Message, ["Complete"] = "false" });
                }
                var bytes = Encoding.GetEncoding(28591).GetBytes(reply);
                context.Response.ContentType = "text/xml";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static string Receipt(Dictionary<string, string> values, Dictionary<string, string> resolveData = null)
        {
            var sb = new StringBuilder("<?xml version=\"1.0\"?><response><receipt>");
            foreach (var v in values) sb.Append($"<{v.Key}>{SecurityElement.Escape(v.Value ?? "null")}</{v.Key}>");
            if (resolveData != null)
            {
                sb.Append("<ResolveData>");
                foreach (var v in resolveData) sb.Append($"<{v.Key}>{SecurityElement.Escape(v.Value ?? "")}</{v.Key}>");
                sb.Append("</ResolveData>");
            }
            return sb.Append("</receipt></response>").ToString();
        }

        private string Answer(XElement request)
        {
            string store = (string)request.Element("store_id"), token = (string)request.Element("api_token");
            if (string.IsNullOrEmpty(store) || string.IsNullOrEmpty(token))
                return Receipt(new Dictionary<string, string> { ["Message"] = "Invalid store credentials", ["Complete"] = "false", ["ResponseCode"] = null });
            XElement r = request.Elements().Last();
            Func<string, string> f = name => Restore((string)r.Element(name));
            switch (r.Name.LocalName)
            {
                case "card_present": return CardPresent(r, f);
                case "emvdata_add": return EmvDataAdd(r, f);
                case "emvdata_lookup": return EmvDataLookup(f);
                case "us_purchasecorrection": return Follow(f("order_id"), f("txn_number"), "11", null);
                case "us_refund": return Follow(f("order_id"), f("txn_number"), "04", f("amount"));
                case "us_completion": return Follow(f("order_id"), f("txn_number"), "02", f("comp_amount"));
                case "us_res_tokenize_cc": return Tokenize(r, f);
                case "us_res_purchase_cc": return VaultPurchase(f);
                case "us_res_delete": return VaultDelete(f("data_key"));
                default: return Receipt(new Dictionary<string, string> { ["Message"] = "Unknown request " + r.Name.LocalName, ["Complete"] = "false" });
            }
        }

        private static string Restore(string s)
        {
            if (s == null) return null;
            var sb = new StringBuilder();
            foreach (char c in s) sb.Append(c >= 0xE000 && c < 0xE020 ? (char)(c - 0xE000) : c);
            return sb.ToString();
        }

        private Txn Find(string orderId, string txnNumber) =>
            txns.LastOrDefault(t => t.OrderId == orderId && (txnNumber == null || t.TxnNumber == txnNumber));

        private Dictionary<string, string> Result(Txn t, string transType, decimal amount, bool approved, string refNum)
        {
            var now = DateTime.Now;
            return new Dictionary<string, string>
            {
                ["ReceiptId"] = t.OrderId,
                ["ReferenceNum"] = refNum,
                ["ResponseCode"] = approved ? "027" : "481",
                ["ISO"] = approved ? "01" : "05",
                ["AuthCode"] = approved ? random.Next(100000, 999999).ToString() : "",
                ["TransTime"] = now.ToString("HH:mm:ss"),
                ["TransDate"] = now.ToString("yyyy-MM-dd"),
                ["TransType"] = transType,
                ["Complete"] = "true",
                ["Message"] = approved ? "APPROVED           *                    =" : "DECLINED           *                    =",
                ["TransAmount"] = amount.ToString("0.00", CultureInfo.InvariantCulture),
                ["CardType"] = t.CardType,
                ["TransID"] = t.TxnNumber,
                ["TimedOut"] = "false",
            };
        }

        private static string CardType(string pan) =>
            pan.StartsWith("4") ? "V" : pan.StartsWith("5") || pan.StartsWith("2") ? "M" : pan.StartsWith("34") || pan.StartsWith("37") ? "AX" : pan.StartsWith("6") ? "DS" : "C";

        // ---- PIN pad exchanges ----

        private string CardPresent(XElement r, Func<string, string> f)
        {
            var msg = Spdh.Parse(f("spdh") ?? "");
            if (msg == null) return Receipt(new Dictionary<string, string> { ["Message"] = "Bad SPDH message", ["Complete"] = "false" });
            string tcode = msg.TransactionCode;
            string seq = msg['h'] ?? "000001";
            var response = new Spdh
            {
                Ml = "0210".PadRight(75),
                Header = Spdh.MakeHeader(msg.TerminalId, seq.Substring(seq.Length - 2), 'F', 'O', tcode, "000"),
            };
            response['d'] = msg['d'] ?? "";
            if (tcode == "90")
            {
                // Key exchange: the ECR id the pad is keyed with must be there.
                bool ok = msg.TerminalId != "";
                response.Header = Spdh.MakeHeader(msg.TerminalId, seq.Substring(seq.Length - 2), 'A', 'O', tcode, ok ? "000" : "893");
                response['K'] = ok ? Guid.NewGuid().ToString("N").ToUpperInvariant() : "";
                return Receipt(new Dictionary<string, string>
                {
                    ["ReceiptId"] = "null", ["ResponseCode"] = ok ? "001" : "893", ["ISO"] = ok ? "00" : "96", ["TransType"] = "90",
                    ["Complete"] = "true", ["Message"] = response.ToString(), ["TransID"] = "null", ["TimedOut"] = "false",
                });
            }
            string track2 = msg['q'] ?? "";
            string pan = track2.TrimStart(';', 'M').Split('=')[0];
            string exp = track2.Contains("=") ? track2.Split('=')[1].Substring(0, 4) : "";
            decimal amount = decimal.Parse(msg['B'] ?? "0", CultureInfo.InvariantCulture) / 100m;
            Txn original = tcode == "11" || tcode == "02" ? Find(f("order_id"), f("txn_number")) : null;
            var t = new Txn
            {
                OrderId = f("order_id") ?? "ord-" + nextTxn, TxnNumber = (nextTxn++).ToString() + "-0_10", TransType = tcode,
                Pan = pan, ExpDate = exp, CardType = pan == "" ? "" : CardType(pan), Amount = amount, CustId = f("cust_id"),
                PanEntry = track2.StartsWith("M") ? "M" : "C", ServiceCode = track2.Contains("=") && track2.Split('=')[1].Length >= 7 ? track2.Split('=')[1].Substring(4, 3) : "",
            };
            bool approved = Approve && pan != "" && amount > 0 && ((tcode != "11" && tcode != "02") || (original != null && original.Approved && !original.Voided));
            if (approved && original != null) { if (tcode == "11") original.Voided = true; else original.Completed = true; }
            t.Approved = approved;
            txns.Add(t);
            var result = Result(t, tcode, amount, approved, msg.TerminalId + seq);
            response.Header = Spdh.MakeHeader(msg.TerminalId, seq.Substring(seq.Length - 2), 'F', 'O', tcode, approved ? "000" : "050");
            response['F'] = result["AuthCode"];
            response['I'] = result["ISO"];
            result["Message"] = response.ToString();
            return Receipt(result);
        }

        private string EmvDataAdd(XElement r, Func<string, string> f)
        {
            var t = Find(f("order_id"), f("txn_number"));
            if (t == null) return Receipt(new Dictionary<string, string> { ["Message"] = "Transaction not found", ["Complete"] = "false" });
            foreach (var e in r.Elements()) t.Emv[e.Name.LocalName] = Restore(e.Value);
            return Receipt(new Dictionary<string, string> { ["ReceiptId"] = t.OrderId, ["TransID"] = t.TxnNumber, ["Complete"] = "true", ["Message"] = "EMV data added" });
        }

        private string EmvDataLookup(Func<string, string> f)
        {
            var t = Find(f("order_id"), f("txn_number"));
            if (t == null) return Receipt(new Dictionary<string, string> { ["Message"] = "Transaction not found", ["Complete"] = "false" });
            t.Emv.TryGetValue("completion_data", out var completion);
            return Receipt(new Dictionary<string, string>
            {
                ["ReceiptId"] = t.OrderId, ["TransID"] = t.TxnNumber, ["Complete"] = "true", ["CompletionData"] = completion ?? "null",
                ["ServiceCode"] = t.ServiceCode, ["Pan"] = t.Pan, ["ExpDate"] = t.ExpDate, ["PanEntry"] = t.PanEntry,
            });
        }

        // ---- US requests ----

        private string Follow(string orderId, string txnNumber, string transType, string amountText)
        {
            var original = Find(orderId, txnNumber);
            var t = new Txn { OrderId = orderId, TxnNumber = (nextTxn++).ToString() + "-0_10", TransType = transType, CardType = original?.CardType ?? "", Pan = original?.Pan };
            decimal amount = amountText == null ? original?.Amount ?? 0 : decimal.Parse(amountText, CultureInfo.InvariantCulture);
            bool ok = Approve && original != null && original.Approved && !original.Voided;
            if (transType == "04") ok = ok && original.TransType == "00" && original.Refunded + amount <= original.Amount;
            if (transType == "02") ok = ok && original.TransType == "01" && !original.Completed;
            if (ok)
            {
                if (transType == "11") original.Voided = true;
                if (transType == "04") original.Refunded += amount;
                if (transType == "02") original.Completed = true;
            }
            t.Amount = amount;
            t.Approved = ok;
            txns.Add(t);
            return Receipt(Result(t, transType, amount, ok, "660" + nextTxn));
        }

        private string Tokenize(XElement r, Func<string, string> f)
        {
            var original = Find(f("order_id"), f("txn_number"));
            if (original == null || string.IsNullOrEmpty(original.Pan))
                return Receipt(new Dictionary<string, string> { ["DataKey"] = "null", ["ResSuccess"] = "false", ["Complete"] = "true", ["Message"] = "Transaction not found" });
            string key = "ot-" + Guid.NewGuid().ToString("N").Substring(0, 22);
            vault[key] = original;
            string zip = (string)r.Element("avs_info")?.Element("avs_zipcode") ?? "";
            return Receipt(new Dictionary<string, string> { ["DataKey"] = key, ["ResSuccess"] = "true", ["Complete"] = "true", ["Message"] = "Successfully registered CC details." },
                new Dictionary<string, string>
                {
                    ["cust_id"] = f("cust_id") ?? "", ["masked_pan"] = original.Pan.Substring(0, 4) + "***" + original.Pan.Substring(original.Pan.Length - 4),
                    ["expdate"] = original.ExpDate, ["crypt_type"] = "7", ["avs_zipcode"] = zip,
                });
        }

        private string VaultPurchase(Func<string, string> f)
        {
            if (!vault.TryGetValue(f("data_key") ?? "", out var card))
                return Receipt(new Dictionary<string, string> { ["DataKey"] = f("data_key"), ["ResSuccess"] = "false", ["ResponseCode"] = "null", ["Complete"] = "false", ["Message"] = "Data key not found" });
            decimal amount = decimal.Parse(f("amount"), CultureInfo.InvariantCulture);
            var t = new Txn { OrderId = f("order_id"), TxnNumber = (nextTxn++).ToString() + "-0_10", TransType = "00", Pan = card.Pan, ExpDate = card.ExpDate, CardType = card.CardType, Amount = amount, Approved = Approve, CustId = f("cust_id") };
            txns.Add(t);
            var result = Result(t, "00", amount, t.Approved, "660" + nextTxn);
            result["DataKey"] = f("data_key");
            result["ResSuccess"] = "true";
            return Receipt(result);
        }

        private string VaultDelete(string key)
        {
            bool removed = key != null && vault.Remove(key);
            return Receipt(new Dictionary<string, string> { ["DataKey"] = key, ["ResSuccess"] = removed ? "true" : "false", ["Complete"] = "true", ["Message"] = removed ? "Successfully deleted CC details." : "Data key not found" });
        }
    }
}
