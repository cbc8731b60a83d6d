// Stand-in for the ePrescribe partner (SavePatient, GetPatient, GetPatientFromDateTime) and registration (AddSite, UpdSite, AddUser, UpdUser, UserNameExists) SOAP services: answers from what it is sent and keeps sites, users and patients in memory.
// The prescriptions, allergies and problems written on the web side come from a records file that the run names (records.xml beside this file shows its form).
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
        readonly XElement records;

        public static void Main(string[] args)
        {
            var service = new PartnerService(args.Length > 0 ? args[0] : "http://127.0.0.1:8731/", args.Length > 1 ? args[1] : null);
            Console.WriteLine("ePrescribe partner service stand-in listening; Enter stops it.");
            Console.ReadLine();
            service.Stop();
        }

        public PartnerService(string prefix, string recordsFile = null)
        {
            records = recordsFile == null ? new XElement("records") : XElement.Load(recordsFile);
            // Each record keeps one CCR object id, so that a later download updates the same local row.
            foreach (XElement record in records.Elements("patient").Elements().Where(e => e.Attribute("id") == null))
                record.SetAttributeValue("id", Guid.NewGuid());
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
                case "GetPatient": return PartnerReply(operation, GetPatient(request.Element(Ps + "patientID"), null));
                case "GetPatientFromDateTime": return PartnerReply(operation, GetPatient(request.Element(Ps + "patientID"), ((DateTime)request.Element(Ps + "fromDateTimeUTC")).ToUniversalTime()));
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

        XElement[] GetPatient(XElement id, DateTime? since)
        {
            XElement known = Find((string)id.Element(Ps + "LicenseID"), (string)id.Element(Ps + "Type"), (string)id.Element(Ps + "Value"));
            if (known == null)
                return Status("CRITICAL_ERROR", "No patient with this id and license.");
            var patient = new XElement(known);
            patient.Add(new XElement(Ps + "CCR", Ccr(known, since).ToString()));
            return Status("SUCCESS", "Patient found", patient);
        }

        static readonly XNamespace C = "urn:astm-org:CCR";

        static XElement Coded(string name, string text, params string[] codes)
        {
            var element = new XElement(C + name, new XElement(C + "Text", text));
            for (int i = 0; i + 1 < codes.Length; i += 2)
                if (codes[i] != null)
                    element.Add(new XElement(C + "Code", new XElement(C + "Value", codes[i]), new XElement(C + "CodingSystem", codes[i + 1])));
            return element;
        }

        static XElement Date(string type, string value)
        {
            return new XElement(C + "DateTime", Coded("Type", type), new XElement(C + "ExactDateTime", value));
        }

        static XElement Source(string actorId, string role)
        {
            return new XElement(C + "Source", new XElement(C + "Actor", new XElement(C + "ActorID", actorId), Coded("ActorRole", role)));
        }

        // The ePrescribe user that a record names by user name, as a CCR person actor id ("Person.<user guid>").
        string Person(XElement record, string attribute)
        {
            XElement user = users.Values.FirstOrDefault(u => (string)u.Element("user-name") == (string)record.Attribute(attribute));
            return "Person." + (user == null ? Guid.Empty.ToString() : (string)user.Element("user-guid"));
        }

        // The patient's record as a Continuity of Care Record: its demographics, and the medications, allergies and
        // problems that the records file holds under the patient's MRN, those dated from the asked time on only.
        XElement Ccr(XElement patient, DateTime? since)
        {
            string patientId = (string)patient.Element(Ps + "PatientGUID");
            XElement record = records.Elements("patient").FirstOrDefault(p => (string)p.Attribute("mrn") == (string)patient.Element(Ps + "MRN"));
            Func<string, string, IEnumerable<XElement>> items = (name, date) => record == null ? Enumerable.Empty<XElement>()
                : record.Elements(name).Where(e => since == null || DateTime.Parse((string)e.Attribute(date), null, System.Globalization.DateTimeStyles.AdjustToUniversal) >= since.Value);
            var actors = new XElement(C + "Actors", new XElement(C + "Actor",
                new XElement(C + "ActorObjectID", patientId),
                new XElement(C + "Person", new XElement(C + "Name", new XElement(C + "CurrentName",
                    new XElement(C + "Given", (string)patient.Element(Ps + "FirstName")),
                    new XElement(C + "Family", (string)patient.Element(Ps + "LastName")))))));
            var medications = new XElement(C + "Medications");
            foreach (XElement m in items("medication", "prescribed"))
            {
                string prescriber = Person(m, "prescriber");
                medications.Add(new XElement(C + "Medication",
                    new XElement(C + "CCRDataObjectID", (string)m.Attribute("id")),
                    Date("Prescription Date", (string)m.Attribute("prescribed")),
                    Coded("Status", (string)m.Attribute("status")),
                    Source(prescriber, "Prescribed User"),
                    new XElement(C + "Product",
                        Coded("ProductName", (string)m.Attribute("name"), (string)m.Attribute("ndc"), "NDC", (string)m.Attribute("transmission"), "Transmission Method"),
                        new XElement(C + "Strength", new XElement(C + "Value", (string)m.Attribute("strength")), new XElement(C + "Units", new XElement(C + "Unit", (string)m.Attribute("strengthUnit")))),
                        Coded("Form", (string)m.Attribute("form"))),
                    new XElement(C + "Quantity", new XElement(C + "Value", (string)m.Attribute("quantity")), new XElement(C + "Units", new XElement(C + "Unit", (string)m.Attribute("quantityUnit")))),
                    new XElement(C + "Directions", new XElement(C + "Direction", Coded("Description", (string)m.Attribute("sig")), Coded("Route", (string)m.Attribute("route")),
                        new XElement(C + "Duration", new XElement(C + "Value", (string)m.Attribute("days"))))),
                    new XElement(C + "Refills", new XElement(C + "Refill", new XElement(C + "Number", (string)m.Attribute("refills"))))));
                if (!actors.Elements().Any(a => (string)a.Element(C + "ActorObjectID") == prescriber))
                    actors.Add(new XElement(C + "Actor", new XElement(C + "ActorObjectID", prescriber), new XElement(C + "Person"),
                        new XElement(C + "IDs", Coded("Type", "User ID"), new XElement(C + "ID", prescriber.Substring("Person.".Length)))));
                if (m.Attribute("pharmacy") != null)
                    actors.Add(new XElement(C + "Actor", new XElement(C + "ActorObjectID", "Pharmacy." + (string)m.Attribute("id")),
                        new XElement(C + "InformationSystem", new XElement(C + "Name", (string)m.Attribute("pharmacy")), new XElement(C + "Type", "Pharmacy"))));
            }
            var alerts = new XElement(C + "Alerts", items("allergy", "start").Select(a => new XElement(C + "Alert",
                new XElement(C + "CCRDataObjectID", (string)a.Attribute("id")),
                Date("Start Date", (string)a.Attribute("start")),
                Coded("Type", (string)a.Attribute("type")),
                Coded("Description", (string)a.Attribute("name")),
                Coded("Status", (string)a.Attribute("status")),
                Source(patientId, "Patient"), Source(Person(a, "user"), "Created User"), Source(Person(a, "user"), "Updated User"),
                new XElement(C + "Agent", new XElement(C + "Products", new XElement(C + "Product",
                    Coded("Type", (string)a.Attribute("class")),
                    Coded("Description", (string)a.Attribute("class"), (string)a.Attribute("classId"), "Medispan PAR Class ID"),
                    new XElement(C + "Product", Coded("ProductName", (string)a.Attribute("name"), (string)a.Attribute("rxnorm"), "RXNORM"))))),
                new XElement(C + "Reaction", Coded("Description", (string)a.Attribute("reaction"))))));
            var problems = new XElement(C + "Problems", items("problem", "onset").Select(p => new XElement(C + "Problem",
                new XElement(C + "CCRDataObjectID", (string)p.Attribute("id")),
                Date("Onset", (string)p.Attribute("onset")),
                Coded("Type", "Diagnosis"),
                Coded("Description", (string)p.Attribute("description"), (string)p.Attribute("icd10"), "ICD10-CM"),
                Coded("Status", (string)p.Attribute("status")))));
            return new XElement(C + "ContinuityOfCareRecord",
                new XElement(C + "CCRDocumentObjectID", Guid.NewGuid()),
                new XElement(C + "Version", "V1.0"),
                new XElement(C + "DateTime", new XElement(C + "ExactDateTime", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"))),
                new XElement(C + "Patient", new XElement(C + "ActorID", patientId)),
                new XElement(C + "Body", problems, alerts, medications),
                actors);
        }
    }
}
