// Stand-in for the ePrescribe partner (SavePatient, GetPatient, GetPatientFromDateTime) and registration (AddSite, UpdSite, AddUser, UpdUser, UserNameExists) SOAP services: answers from what it is sent and keeps sites, users and patients in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace ePrescribePartnerService
{
    public class PartnerService
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Ps = "https://eprescribe.allscripts.com/partnerservices/";
        static readonly XNamespace Rs = "https://stscripts.allscripts.com/";

        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, XElement> sites = new Dictionary<string, XElement>();
        readonly Dictionary<string, XElement> users = new Dictionary<string, XElement>();
        readonly List<XElement> patients = new List<XElement>();

        public static void Main(string[] args)
        {
            var service = new PartnerService(args.Length > 0 ? args[0] : "http://127.0.0.1:8731/");
            Console.WriteLine("ePrescribe partner service stand-in listening; Enter stops it.");
            Console.ReadLine();
            service.Stop();
        }

        public PartnerService(string prefix)
        {
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop() { listener.Close(); }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch (Exception) { return; }
                string reply;
                lock (this)
                {
                    string action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"');
                    try
                    {
                        XElement request = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
                        reply = Envelope(Answer(action.Substring(action.LastIndexOf('/') + 1), request));
                    }
                    catch (Exception ex)
                    {
                        reply = Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", ex.Message)));
                    }
                }
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        static string Envelope(XElement body)
        {
            return new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap), new XElement(Soap + "Body", body))).ToString();
        }

        XElement Answer(string operation, XElement request)
        {
            switch (operation)
            {
                case "SavePatient": return PartnerReply(operation, SavePatient(request.Element(Ps + "patient")));
                case "GetPatient":
                case "GetPatientFromDateTime": return PartnerReply(operation, GetPatient(request.Element(Ps + "patientID")));
                case "UserNameExists":
                    string name = (string)request.Element(Rs + "userName");
                    return Reply(Rs, operation, users.Values.Any(u => (string)u.Element("user-name") == name) ? "true" : "false");
                case "AddSite": return Reply(Rs, operation, AddSite(Profile(request, "SiteProfile")));
                case "UpdSite": return Reply(Rs, operation, Update(sites, Profile(request, "SiteProfile"), "license-id", "site"));
                case "AddUser": return Reply(Rs, operation, AddUser(Profile(request, "UserProfile")));
                case "UpdUser": return Reply(Rs, operation, Update(users, Profile(request, "UserProfile"), "user-guid", "user"));
                default: return new XElement(Soap + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", "Unknown operation " + operation));
            }
        }

        static XElement Profile(XElement request, string member)
        {
            return XElement.Parse((string)request.Element(Rs + member));
        }

        static XElement Reply(XNamespace ns, string operation, object result)
        {
            return new XElement(ns + (operation + "Response"), new XElement(ns + (operation + "Result"), result));
        }

        static XElement PartnerReply(string operation, XElement[] response)
        {
            return new XElement(Ps + (operation + "Response"), new XElement(Ps + (operation + "Result"), response));
        }

        static XElement[] Status(string status, string message, XElement patient = null)
        {
            return new[] { new XElement(Ps + "Status", status), new XElement(Ps + "Message", message), patient };
        }

        static string Messages(int code, string description)
        {
            return new XElement("messages", new XElement("message", new XAttribute("code", code), new XAttribute("desc", description))).ToString();
        }

        string AddSite(XElement site)
        {
            if (string.IsNullOrWhiteSpace((string)site.Element("site-name")))
                return Messages(-1000, "site-name is required");
            site.SetElementValue("license-id", Guid.NewGuid());
            sites[(string)site.Element("license-id")] = site;
            site.Add(XElement.Parse(Messages(0, "Site added")));
            return site.ToString();
        }

        string AddUser(XElement user)
        {
            string name = (string)user.Element("user-name");
            if (string.IsNullOrWhiteSpace(name) || users.Values.Any(u => (string)u.Element("user-name") == name))
                return Messages(2015, "user-name is missing or already taken");
            if (!sites.ContainsKey((string)user.Element("license-id") ?? ""))
                return Messages(-1000, "license-id is not a registered site");
            user.SetElementValue("user-guid", Guid.NewGuid());
            users[(string)user.Element("user-guid")] = user;
            user.Add(XElement.Parse(Messages(0, "User added")));
            return user.ToString();
        }

        static string Update(Dictionary<string, XElement> store, XElement profile, string key, string what)
        {
            string id = (string)profile.Element(key);
            if (id == null || !store.ContainsKey(id))
                return Messages(-1000, string.Format("{0} {1} is not registered", what, key));
            store[id] = profile;
            return Messages(0, what + " updated");
        }

        XElement Find(string licenseId, string type, string value)
        {
            return patients.FirstOrDefault(p => (string)p.Element(Ps + "LicenseID") == licenseId
                && (string)p.Element(Ps + (type == "GUID" ? "PatientGUID" : "MRN")) == value);
        }

        XElement[] SavePatient(XElement patient)
        {
            string licenseId = (string)patient.Element(Ps + "LicenseID");
            if (!sites.ContainsKey(licenseId ?? ""))
                return Status("CRITICAL_ERROR", "LicenseID is not a registered site");
            if (string.IsNullOrWhiteSpace((string)patient.Element(Ps + "LastName")))
                return Status("CRITICAL_ERROR", "LastName is required");
            XElement id = patient.Element(Ps + "PatientID");
            XElement known = Find(licenseId, (string)id.Element(Ps + "Type"), (string)id.Element(Ps + "Value"));
            if (known != null)
                patients.Remove(known);
            var saved = new XElement(Ps + "Patient", patient.Elements().Where(e => e.Name != Ps + "PatientGUID" && e.Name != Ps + "CCR"));
            saved.Element(Ps + "PatientID").AddAfterSelf(new XElement(Ps + "PatientGUID", known == null ? Guid.NewGuid().ToString() : (string)known.Element(Ps + "PatientGUID")));
            patients.Add(saved);
            return Status("SUCCESS", known == null ? "Patient added" : "Patient updated", saved);
        }

        XElement[] GetPatient(XElement id)
        {
            XElement known = Find((string)id.Element(Ps + "LicenseID"), (string)id.Element(Ps + "Type"), (string)id.Element(Ps + "Value"));
            if (known == null)
                return Status("CRITICAL_ERROR", "No patient with this id and license.");
            var patient = new XElement(known);
            patient.Add(new XElement(Ps + "CCR", Ccr(known).ToString()));
            return Status("SUCCESS", "Patient found", patient);
        }

        // The patient's record as a Continuity of Care Record: its demographics; no prescription has been written here.
        static XElement Ccr(XElement patient)
        {
            XNamespace c = "urn:astm-org:CCR";
            return new XElement(c + "ContinuityOfCareRecord",
                new XElement(c + "CCRDocumentObjectID", Guid.NewGuid()),
                new XElement(c + "Version", "V1.0"),
                new XElement(c + "DateTime", new XElement(c + "ExactDateTime", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"))),
                new XElement(c + "Patient", new XElement(c + "ActorID", (string)patient.Element(Ps + "PatientGUID"))),
                new XElement(c + "Body"),
                new XElement(c + "Actors", new XElement(c + "Actor",
                    new XElement(c + "ActorObjectID", (string)patient.Element(Ps + "PatientGUID")),
                    new XElement(c + "Person", new XElement(c + "Name", new XElement(c + "CurrentName",
                        new XElement(c + "Given", (string)patient.Element(Ps + "FirstName")),
                        new XElement(c + "Family", (string)patient.Element(Ps + "LastName"))))))));
        }
    }
}
