// Loopback stand-in for the product registration web service (a licence/activation service):
// GET  <base>/serialNumber/<serial>/product/<name>  answers whether that serial's product is registered;
// PUT  <same>                                      activates it, which succeeds only for a registered product.
// The registration state is kept per serial and product; every product of every serial is unregistered,
// and nothing sent over HTTP registers one: only a test's own call (Register) does. An empty serial or
// product, or another path, is refused (400/404).
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace ProductRegistrationStandIn
{
    public sealed class RegistrationStandIn : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly HashSet<string> registered = new HashSet<string>();
        private readonly HashSet<string> activated = new HashSet<string>();

        public RegistrationStandIn(int port)
        {
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose() => listener.Close();

        /// <summary>A test's own call: the serial has bought and registered the product.</summary>
        public void Register(string serialNumber, string productName)
        {
            lock (registered) registered.Add(serialNumber + "\n" + productName);
        }

        /// <summary>Whether an activation (PUT) of a registered product came in.</summary>
        public bool IsActivated(string serialNumber, string productName)
        {
            lock (registered) return activated.Contains(serialNumber + "\n" + productName);
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch { return; }
                try
                {
                    int status;
                    string reply = Answer(context.Request, out status);
                    byte[] data = Encoding.UTF8.GetBytes(reply);
                    context.Response.StatusCode = status;
                    context.Response.ContentType = "application/json";
                    context.Response.ContentLength64 = data.Length;
                    context.Response.OutputStream.Write(data, 0, data.Length);
                    context.Response.Close();
                }
                catch (ObjectDisposedException)
                {
                    // The listener has answered this request itself (a PUT without a length: 411).
                }
            }
        }

        private string Answer(HttpListenerRequest request, out int status)
        {
            string[] parts = request.Url.AbsolutePath.Split('/');
            int at = Array.LastIndexOf(parts, "serialNumber");
            if (at < 0 || parts.Length != at + 4 || parts[at + 2] != "product")
            {
                status = 404;
                return JsonConvert.SerializeObject(new { Message = "No such resource: " + request.Url.AbsolutePath });
            }

            string serial = Uri.UnescapeDataString(parts[at + 1]);
            string product = Uri.UnescapeDataString(parts[at + 3]);
            if (serial.Trim().Length == 0 || product.Trim().Length == 0)
            {
                status = 400;
                return JsonConvert.SerializeObject(new { Message = "A serial number and a product name are required." });
            }

            string key = serial + "\n" + product;
            bool isActive;
            lock (registered)
            {
                isActive = registered.Contains(key);
                if (isActive && request.HttpMethod == "PUT")
                {
                    activated.Add(key);
                }
            }

            status = request.HttpMethod == "GET" || request.HttpMethod == "PUT" ? 200 : 405;
            return JsonConvert.SerializeObject(new { Name = product, IsActive = isActive });
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8797;
            using (new RegistrationStandIn(port))
            {
                Console.WriteLine($"Product registration stand-in on http://127.0.0.1:{port}/ (every product unregistered)");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
