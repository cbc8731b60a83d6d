// Stand-in for the Sidexis server: its V3 REST API (patients, media lists, images) and its media data service, answering from a data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OwsCore.Data.Dto;
using OwsCore.Data.MediaManagement.Contracts;
using OwsCore.Tools.Extensions.Query;
using Sirona.Api.AppServices.V3.Types.Patient;

namespace SidexisStandIn
{
    /// <summary>
    /// Data folder: patients.json (patients), media/&lt;patient id&gt;.json (a patient's media),
    /// images/&lt;patient id&gt;_&lt;media id&gt;.png and .preview.png, imagenumbers.json (media Guid to image number).
    /// </summary>
    public class Server : IDisposable
    {
        public const string ApiPrefix = "http://127.0.0.1:42927/sirona/gbe/817bb19c-95cb-40f3-9501-b7baa1d35cc5/";
        private readonly string _dataFolder;
        private readonly HttpListener _listener = new HttpListener();
        private ServiceHost _host;

        public Server(string dataFolder)
        {
            _dataFolder = dataFolder;
        }

        public static void Main(string[] args)
        {
            using (var server = new Server(args[0]))
            {
                server.Start(args.Length > 1 ? args[1] : ApiPrefix, args.Length > 2 ? args[2] : null);
                Console.WriteLine("Sidexis stand-in running; Enter ends it.");
                Console.ReadLine();
            }
        }

        public void Start(string apiPrefix, string mediaServiceBaseUrl)
        {
            _listener.Prefixes.Add(apiPrefix);
            _listener.Start();
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    try { Answer(_listener.GetContext(), apiPrefix); } catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
            if (mediaServiceBaseUrl != null)
            {
                MediaBaseDataService.DataFolder = _dataFolder;
                _host = new ServiceHost(typeof(MediaBaseDataService), new Uri(mediaServiceBaseUrl));
                _host.AddServiceEndpoint(typeof(IMediaBaseDataService), new BasicHttpBinding(), "mediaBaseService");
                _host.Open();
            }
        }

        private void Answer(HttpListenerContext context, string apiPrefix)
        {
            var path = context.Request.Url.AbsolutePath.Substring(new Uri(apiPrefix).AbsolutePath.Length).Trim('/').Split('/');
            var query = context.Request.QueryString;
            byte[] body = null;
            string contentType = "application/json";
            if (path.Length == 2 && path[1] == "patients")
            {
                body = Json(FindPatients(query));
            }
            else if (path.Length == 4 && path[1] == "patient" && path[3] == "media")
            {
                body = ReadFile(Path.Combine("media", path[2] + ".json"));
            }
            else if (path.Length >= 5 && path[1] == "patient" && path[3] == "media")
            {
                bool preview = path.Length > 5 && path[5] == "preview";
                body = ReadFile(Path.Combine("images", $"{path[2]}_{path[4]}{(preview ? ".preview" : "")}.png"));
                contentType = "image/png";
            }
            context.Response.StatusCode = body == null ? 404 : 200;
            context.Response.ContentType = contentType;
            body = body ?? Json(new { Message = "Not found: " + context.Request.Url.AbsolutePath });
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>
        /// Patients matching the given names and card id ("lax": containing, otherwise equal, ignoring case), one page of them.
        /// </summary>
        private PatientList FindPatients(System.Collections.Specialized.NameValueCollection query)
        {
            bool lax = query["searchMode"] == "lax";
            Func<string, string, bool> matches = (value, wanted) => wanted == null || (value != null &&
                (lax ? value.IndexOf(wanted, StringComparison.OrdinalIgnoreCase) >= 0 : string.Equals(value, wanted, StringComparison.OrdinalIgnoreCase)));
            var patients = JsonConvert.DeserializeObject<PatientInfo[]>(File.ReadAllText(Path.Combine(_dataFolder, "patients.json")))
                .Where(p => matches(p.FirstName, query["firstName"]) && matches(p.LastName, query["lastName"]) && matches(p.CardId, query["cardId"]))
                .ToArray();
            int.TryParse(query["pageSize"], out int pageSize);
            int.TryParse(query["pageIndex"], out int pageIndex);
            var page = pageSize > 0 ? patients.Skip(pageSize * pageIndex).Take(pageSize).ToArray() : patients;
            return new PatientList { OverallCount = patients.Length, Patients = page };
        }

        private byte[] ReadFile(string relativePath)
        {
            var file = Path.Combine(_dataFolder, relativePath);
            return relativePath.Contains("..") || !File.Exists(file) ? null : File.ReadAllBytes(file);
        }

        private static byte[] Json(object value) => System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));

        public void Dispose()
        {
            _host?.Close();
            _listener.Close();
        }
    }

    /// <summary>
    /// The media data service: the records whose Guid one of the query's entries names, with the image number of imagenumbers.json.
    /// </summary>
    public class MediaBaseDataService : IMediaBaseDataService
    {
        public static string DataFolder;

        public MediaBaseDto[] SearchMediaBaseDtos(OrQueryList query, int skip, int take)
        {
            var numbers = JObject.Parse(File.ReadAllText(Path.Combine(DataFolder, "imagenumbers.json")));
            var found = query.Entries.Where(entry => entry.FieldName == "Guid" && entry.Value is Guid)
                .Select(entry => (Guid)entry.Value)
                .Where(guid => numbers[guid.ToString("D")] != null)
                .Select(guid => new MediaBaseDto { Guid = guid, Key = (int)numbers[guid.ToString("D")] });
            found = found.Skip(skip);
            return (take > 0 ? found.Take(take) : found).ToArray();
        }
    }
}
