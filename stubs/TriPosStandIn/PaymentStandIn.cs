// Loopback stand-in for the triPOS service (REST/JSON lanes, payments, idle, signature) and Element Express (XML transactions, payment accounts): answers from what it is sent; payments decline unless Approve is set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace TriPosStandIn
{
    public sealed class PaymentStandIn : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<int, JObject> lanes = new Dictionary<int, JObject>();
        private readonly Dictionary<string, XElement> accounts = new Dictionary<string, XElement>();
        private readonly Dictionary<int, byte[]> signatures = new Dictionary<int, byte[]>();
        private readonly Dictionary<int, string[]> cards = new Dictionary<int, string[]>();
        private readonly Dictionary<string, string[]> cardOfTransaction = new Dictionary<string, string[]>();
        private int nextId = 1000;

        /// <summary>Payments (sales, refunds, returns, voids, reversals) are declined unless this is set.</summary>
        public bool Approve { get; set; }

        public PaymentStandIn(int port)
        {
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Prefixes.Add($"http://localhost:{port}/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose() => listener.Close();

        /// <summary>Gives a lane a signature pad holding these strokes (Point format: X,Y little-endian words, -1,-1 lifts the pen).</summary>
        public void SetSignature(int laneId, byte[] points)
        {
            lock (lanes) signatures[laneId] = points;
        }

        /// <summary>Puts a card on a lane: its later payments are read from it (number, expiry month and two-digit year).</summary>
        public void PresentCard(int laneId, string cardNumber, int expirationMonth, int expirationYear)
        {
            lock (lanes) cards[laneId] = new[] { cardNumber, expirationMonth.ToString(), expirationYear.ToString("D2") };
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch { return; }
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                int status = 200;
                string reply, type = "application/json";
                lock (lanes)
                {
                    if (body.TrimStart().StartsWith("<"))
                    {
                        reply = Express(XElement.Parse(body)).ToString(SaveOptions.DisableFormatting);
                        type = "text/xml";
                    }
                    else
                    {
                        var json = TriPos(context.Request.HttpMethod, context.Request.Url.AbsolutePath.Trim('/').Split('/'), body == "" ? new JObject() : JObject.Parse(body));
                        if (json is JObject o && o["errors"] != null) status = 400;
                        reply = json.ToString();
                    }
                }
                var bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.StatusCode = status;
                context.Response.ContentType = type;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        // ---- triPOS REST ----

        private JToken TriPos(string method, string[] path, JObject body)
        {
            string route = method + " " + string.Join("/", path.Select(p => p.All(char.IsDigit) ? "{id}" : p));
            int id = path.Select(p => int.TryParse(p, out var n) ? n : 0).LastOrDefault(n => n > 0);
            if (id == 0) id = (int?)Get(body, "laneId") ?? 0;
            JObject lane = lanes.TryGetValue(id, out var l) ? l : null;
            switch (route)
            {
                case "POST api/v1/sale":
                case "POST api/v1/refund":
                case "POST api/v1/authorization":
                    return Payment(path[2], body);
                case "POST api/v1/configuration/lanes/serial":
                    if (string.IsNullOrWhiteSpace((string)Get(body, "driver")))
                        return Error("The driver field is required");
                    var created = lanes[AddLane(body)];
                    return new JObject(created.Properties()) { ["laneCreated"] = true };
                case "GET api/v1/configuration/lanes":
                    return new JObject { ["serialLanes"] = new JArray(lanes.Values.Where(v => v["serial"] != null)) };
                case "POST cloudapi/v1/lanes":
                    if (string.IsNullOrWhiteSpace((string)Get(body, "activationCode"))) return Error("The terminal's activation code is required");
                    return Lane(lanes[AddLane(body)]);
                case "GET cloudapi/v1/lanes":
                    // The cloud lanes only: a serial (USB) lane is one made with a driver.
                    return new JArray(lanes.Values.Where(v => v["driver"] == null).Select(Lane));
                case "GET api/v1/signature":
                    return new JObject { ["links"] = new JArray(signatures.Keys.Where(lanes.ContainsKey).Select(k => new JObject { ["href"] = $"/api/v1/signature/{k}", ["method"] = "GET", ["rel"] = "signature" })) };
            }
            if (lane == null)
                return route.StartsWith("DELETE") ? new JObject { ["message"] = $"Lane {id} does not exist" } : Error($"Lane {id} does not exist");
            switch (route)
            {
                case "PUT api/v1/configuration/lanes/serial/{id}":
                    foreach (var p in body.Properties()) lane[p.Name.ToLowerInvariant()] = p.Value;
                    lane["laneid"] = id;
                    return new JObject(lane.Properties()) { ["laneUpdated"] = true };
                case "DELETE api/v1/configuration/lanes/serial/{id}":
                case "DELETE cloudapi/v1/lanes/{id}":
                    lanes.Remove(id);
                    return new JObject { ["laneDeleted"] = true };
                case "GET cloudapi/v1/lanes/{id}":
                    return Lane(lane);
                case "POST cloudapi/v1/lanes/{id}/activationCode":
                    return new JObject { ["activationCode"] = (++nextId % 1000000).ToString("D6") };
                case "PUT cloudapi/v1/lanes/{id}/profiles/idle":
                    lane["idlemessage"] = Get(body, "idleMessage");
                    return new JObject();
                case "POST api/v1/idle":
                    return new JObject();
                case "GET api/v1/signature/{id}":
                    // Without a pad (SetSignature) the signature is reported as not supported.
                    if (!signatures.TryGetValue(id, out var points))
                        return new JObject { ["signature"] = new JObject { ["signatureStatusCode"] = "SignatureRequiredNotSupportedByPinPad" } };
                    return new JObject { ["signature"] = new JObject { ["signatureStatusCode"] = "SignatureCaptured", ["signatureFormat"] = "PointsLittleEndian", ["signatureData"] = points } };
            }
            return Error("No such triPOS call: " + route);
        }

        private JObject Payment(string kind, JObject body)
        {
            int laneId = (int?)Get(body, "laneId") ?? 0;
            if (!lanes.ContainsKey(laneId)) return Error($"Lane {laneId} does not exist");
            decimal.TryParse((string)Get(body, "TransactionAmount"), NumberStyles.Number, CultureInfo.InvariantCulture, out var amount);
            if (amount <= 0) return Error("TransactionAmount must be greater than zero");
            string id = (++nextId).ToString();
            cards.TryGetValue(laneId, out var card);
            if (card != null) cardOfTransaction[id] = card;
            return new JObject
            {
                ["accountNumber"] = card == null ? null : new string('*', card[0].Length - 4) + card[0].Substring(card[0].Length - 4),
                ["transactionId"] = id,
                ["isApproved"] = Approve,
                ["statusCode"] = Approve ? "Success" : "Failed",
                ["approvalNumber"] = Approve ? "A" + id : null,
                ["totalAmount"] = amount,
                ["approvedAmount"] = Approve ? amount : 0m,
                ["type"] = kind + "Response",
                ["paymentType"] = "Credit",
                ["transactionDateTime"] = DateTimeOffset.Now.ToString("yyyy-MM-ddTHH:mm:sszzz"),
                ["processorResponse"] = new JObject
                {
                    ["expressResponseCode"] = Approve ? "Approved" : "Declined",
                    ["expressResponseMessage"] = Approve ? "Approved" : "Declined",
                    ["hostResponseCode"] = Approve ? "Approved" : "Declined",
                    ["hostResponseMessage"] = Approve ? "Approved" : "Declined"
                }
            };
        }

        private int AddLane(JObject body)
        {
            var lane = new JObject(body.Properties().Select(p => new JProperty(p.Name.ToLowerInvariant(), p.Value)));
            int id = (int?)lane["laneid"] ?? 0;
            if (id <= 0) id = lanes.Keys.DefaultIfEmpty(0).Max() + 1;
            lane["laneid"] = id;
            lanes[id] = lane;
            return id;
        }

        private static JObject Lane(JObject lane) => new JObject
        {
            ["laneId"] = lane["laneid"],
            ["description"] = lane["description"],
            ["modelNumber"] = lane["modelnumber"] ?? "Cloud terminal",
            ["connectionStatus"] = new JObject { ["status"] = "Connected" },
            ["profile"] = new JObject { ["idleMessage"] = lane["idlemessage"] }
        };

        private static JToken Get(JObject body, string name) => body.GetValue(name, StringComparison.OrdinalIgnoreCase);

        private static JObject Error(string message) =>
            new JObject { ["message"] = message, ["exceptionType"] = "TriPosException", ["errors"] = new JArray(new JObject { ["userMessage"] = message, ["developerMessage"] = message }) };

        // ---- Element Express XML ----

        private XElement Express(XElement request)
        {
            XNamespace ns = request.Name.Namespace;
            string V(string name) => request.Descendants(ns + name).FirstOrDefault()?.Value;
            var transaction = new XElement(ns + "Transaction");
            int code = 0;
            string message;
            var extra = new List<XElement>();
            decimal.TryParse(V("TransactionAmount"), NumberStyles.Number, CultureInfo.InvariantCulture, out var amount);
            string paymentAccountId = V("PaymentAccountID");
            switch (request.Name.LocalName)
            {
                case "CreditCardSale":
                case "CreditCardVoid":
                case "CreditCardReversal":
                case "DebitCardReversal":
                case "CreditCardReturn":
                    bool isSale = request.Name.LocalName == "CreditCardSale";
                    if (amount <= 0 || (!isSale && string.IsNullOrWhiteSpace(V("TransactionID"))))
                        (code, message) = (101, isSale ? "TransactionAmount required" : "TransactionID required");
                    else if (isSale && (paymentAccountId == null || !accounts.ContainsKey(paymentAccountId)))
                        (code, message) = (102, "PaymentAccount not found");
                    else
                        (code, message) = Approve ? (0, "Approved") : (20, "Declined");
                    string id = isSale ? (++nextId).ToString() : V("TransactionID");
                    transaction.Add(new XElement(ns + "TransactionID", id),
                        new XElement(ns + "ApprovalNumber", code == 0 ? "A" + id : ""),
                        new XElement(ns + "ApprovedAmount", (code == 0 ? amount : 0m).ToString("F2", CultureInfo.InvariantCulture)),
                        new XElement(ns + "ReferenceNumber", V("ReferenceNumber")),
                        new XElement(ns + "TransactionStatus", message));
                    break;
                case "HealthCheck":
                    message = "Success";
                    break;
                case "PaymentAccountCreateWithTransID":
                    if (string.IsNullOrWhiteSpace(V("TransactionID")))
                    {
                        (code, message) = (101, "TransactionID required");
                        break;
                    }
                    paymentAccountId = Guid.NewGuid().ToString("N").ToUpperInvariant();
                    accounts[paymentAccountId] = new XElement(ns + "Item",
                        new XElement(ns + "PaymentAccountID", paymentAccountId),
                        new XElement(ns + "PaymentAccountReferenceNumber", V("PaymentAccountReferenceNumber")),
                        new XElement(ns + "BillingName", V("BillingName")),
                        new XElement(ns + "BillingZipcode", V("BillingZipcode")));
                    if (cardOfTransaction.TryGetValue(V("TransactionID"), out var card))
                        accounts[paymentAccountId].Add(new XElement(ns + "TruncatedCardNumber", card[0].Substring(card[0].Length - 4)),
                            new XElement(ns + "ExpirationMonth", card[1]), new XElement(ns + "ExpirationYear", card[2]));
                    message = "PaymentAccount created";
                    extra.Add(new XElement(ns + "PaymentAccount", accounts[paymentAccountId].Elements().Take(2)));
                    break;
                case "PaymentAccountQuery":
                    var items = accounts.Values.Where(a => (paymentAccountId == null || a.Element(ns + "PaymentAccountID").Value == paymentAccountId)
                        && (V("PaymentAccountReferenceNumber") == null || a.Element(ns + "PaymentAccountReferenceNumber").Value == V("PaymentAccountReferenceNumber"))).ToList();
                    (code, message) = items.Count > 0 ? (0, "Success") : (90, "No records");
                    extra.Add(new XElement(ns + "QueryData", new XElement(ns + "Items", items)));
                    break;
                case "PaymentAccountDelete":
                    (code, message) = paymentAccountId != null && accounts.Remove(paymentAccountId) ? (0, "PaymentAccount deleted") : (103, "PaymentAccount not found");
                    break;
                default:
                    (code, message) = (103, "Unknown request " + request.Name.LocalName);
                    break;
            }
            var now = DateTimeOffset.Now;
            var offset = now.Offset;
            return new XElement(ns + (request.Name.LocalName + "Response"),
                new XElement(ns + "Response",
                    new XElement(ns + "ExpressResponseCode", code),
                    new XElement(ns + "ExpressResponseMessage", message),
                    code == 0 || code == 20 ? new[] { new XElement(ns + "HostResponseCode", code == 0 ? "00" : "05"), new XElement(ns + "HostResponseMessage", message) } : null,
                    new XElement(ns + "ExpressTransactionDate", now.ToString("yyyyMMdd")),
                    new XElement(ns + "ExpressTransactionTime", now.ToString("HHmmss")),
                    new XElement(ns + "ExpressTransactionTimezone", "UTC" + (offset < TimeSpan.Zero ? "-" : "+") + offset.ToString(@"hh\:mm\:ss")),
                    extra,
                    transaction.HasElements ? transaction : null));
        }
    }
}
