// Loopback stand-in for the update check web service (SOAP 1.1, document/literal, namespace http://services/)
// and the download server behind it. It answers from a catalogue folder:
//   <folder>/<product>/updates.ini   the updates offered for a product: one INI section a package (the
//                                    package code), keys as the updater reads them (URL, Selected, ...);
//                                    a URL, Selected or PatchNoteURL value without a scheme is a file of the
//                                    folder and is sent back as this server's address of it.
//   <folder>/<any other file>        served as it is to a GET (packages, PL lists, notes).
// getAvailableUpdatesWithoutRegistrationCheck(productName, productVersion) sends the product's catalogue
// ("No Updates" when it has none). validateProductRegistration(productSerial, productVersion) stands for
// the service plan check: every serial is refused ("Unable to validate registration").
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace UpdateCheckStandIn
{
    public sealed class UpdateCheckStandIn : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Services = "http://services/";
        private static readonly string[] FileKeys = { "URL", "Selected", "PatchNoteURL" };

        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;

        public UpdateCheckStandIn(string folder, int port)
        {
            this.folder = Path.GetFullPath(folder);
            BaseAddress = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(BaseAddress);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string BaseAddress { get; }

        public void Dispose() => listener.Close();

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch { return; }
                try
                {
                    if (context.Request.HttpMethod == "POST")
                    {
                        Reply(context.Response, 200, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(AnswerSoap(context.Request)));
                    }
                    else
                    {
                        ServeFile(context);
                    }
                }
                catch (Exception ex)
                {
                    try { Reply(context.Response, 500, "text/plain", Encoding.UTF8.GetBytes(ex.Message)); } catch { }
                }
            }
        }

        private void ServeFile(HttpListenerContext context)
        {
            var relative = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
            var path = Path.GetFullPath(Path.Combine(folder, relative));
            if (!path.StartsWith(folder + Path.DirectorySeparatorChar) || !File.Exists(path))
            {
                Reply(context.Response, 404, "text/plain", Encoding.UTF8.GetBytes("No such file: " + relative));
                return;
            }
            Reply(context.Response, 200, "application/octet-stream", File.ReadAllBytes(path));
        }

        private string AnswerSoap(HttpListenerRequest request)
        {
            XDocument envelope;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                envelope = XDocument.Parse(reader.ReadToEnd());
            }
            var call = envelope.Root.Element(Soap + "Body")?.Elements().FirstOrDefault();
            if (call == null)
            {
                return Fault("No operation in the request.");
            }
            Func<string, string> arg = name => (string)call.Element(name) ?? string.Empty;

            bool succeeded;
            string data;
            switch (call.Name.LocalName)
            {
                case "getAvailableUpdatesWithoutRegistrationCheck":
                    succeeded = TryGetCatalogue(arg("productName"), out data);
                    break;
                case "validateProductRegistration":
                    succeeded = false;
                    data = "Unable to validate registration for serial " + arg("productSerial");
                    break;
                default:
                    return Fault("Unknown operation " + call.Name.LocalName);
            }

            var response = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(Soap + "Body",
                    new XElement(Services + (call.Name.LocalName + "Response"), new XAttribute(XNamespace.Xmlns + "ns2", Services),
                        new XElement("return",
                            new XElement("data", data),
                            new XElement("succeeded", succeeded ? "true" : "false"))))));
            return response.Declaration + response.ToString(SaveOptions.DisableFormatting);
        }

        private bool TryGetCatalogue(string productName, out string data)
        {
            var file = string.IsNullOrWhiteSpace(productName) || productName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0
                ? null : Path.Combine(folder, productName, "updates.ini");
            if (file == null || !File.Exists(file) || !File.ReadAllLines(file).Any(l => l.Trim().StartsWith("[")))
            {
                data = "No Updates for " + productName;
                return false;
            }
            var keys = new Regex("^\\s*(" + string.Join("|", FileKeys) + ")\\s*=\\s*(.*)$", RegexOptions.IgnoreCase);
            data = string.Join("\r\n", File.ReadAllLines(file).Select(line =>
            {
                var match = keys.Match(line);
                return match.Success && match.Groups[2].Value.Length > 0 && !match.Groups[2].Value.Contains("://")
                    ? match.Groups[1].Value + "=" + BaseAddress + match.Groups[2].Value.Trim().Replace('\\', '/')
                    : line;
            }));
            return true;
        }

        private static string Fault(string text)
        {
            return "<?xml version=\"1.0\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault><faultcode>soap:Client</faultcode><faultstring>"
                + SecurityElement.Escape(text) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>";
        }

        private static void Reply(HttpListenerResponse response, int status, string contentType, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: UpdateCheckStandIn <catalogue folder> [port (8795)]");
                return;
            }
            int port = args.Length > 1 ? int.Parse(args[1]) : 8795;
            using (var server = new UpdateCheckStandIn(args[0], port))
            {
                Console.WriteLine($"Update check stand-in on {server.BaseAddress} serving {Path.GetFullPath(args[0])} (no service plans)");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
