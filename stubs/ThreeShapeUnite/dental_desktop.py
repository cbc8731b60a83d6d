#!/usr/bin/env python3
# Stand-in for 3Shape Unite's Dental Desktop web service (075): https on this machine, port 5484, /DentalDesktop/WebService/.
# Patients and cases are folders under $THREESHAPE_DATA (default <temp>/THREESHAPE_DATA): <patient id>/<case id>/<images>.
# Requests need Basic credentials; each command's status is kept by its RequestId.
import base64, datetime, html, os, socket, ssl, sys, tempfile, uuid
from http.server import ThreadingHTTPServer, BaseHTTPRequestHandler
from urllib.parse import urlparse, parse_qs

DATA = os.environ.get("THREESHAPE_DATA", os.path.join(tempfile.gettempdir(), "THREESHAPE_DATA"))
CLIENT = "client-" + socket.gethostname()
statuses = {}

def case_xml(patient, case):
    folder = os.path.join(DATA, patient, case)
    created = datetime.datetime.fromtimestamp(os.path.getmtime(folder)).strftime("%Y-%m-%dT%H:%M:%S")
    images = "".join("<AttachedImageInfo><Id>%s</Id><Name>%s</Name></AttachedImageInfo>" % (html.escape(n), html.escape(n))
                     for n in sorted(os.listdir(folder)))
    return "<CaseInfo><CaseId>%s</CaseId><PatientIntegrationId>%s</PatientIntegrationId><CaseCreationDate>%s</CaseCreationDate>" \
           "<AttachedImages>%s</AttachedImages><IsModelled>false</IsModelled></CaseInfo>" % (case, patient, created, images)

def command(op, q):
    """Runs a command and returns its status code (0 done, 106 unknown patient, -1 error)."""
    if q.get("ClientId") != CLIENT:
        return -1
    patient = os.path.join(DATA, q.get("IntegrationId", ""))
    known = bool(q.get("IntegrationId")) and os.path.isdir(patient)
    if op in ("CreatePatient", "UpdatePatient"):
        if op == "UpdatePatient" and not known:
            return 106
        os.makedirs(patient, exist_ok=True)
        with open(os.path.join(patient, "patient.txt"), "w") as f:
            f.write("%s %s %s\n" % (q.get("FirstName", ""), q.get("LastName", ""), q.get("DateOfBirth", "")))
        return 0
    if op == "SelectPatient":
        return 0 if known else -1
    if op == "CreateCase":
        if not known:
            return -1
        os.makedirs(os.path.join(patient, str(uuid.uuid4())))
        return 0
    if op == "SelectCase":
        cases = [p for p in os.listdir(DATA) if os.path.isdir(os.path.join(DATA, p, q.get("CaseId", "")))] if q.get("CaseId") else []
        return 0 if cases else -1
    return -1

class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        q = {k: v[0] for k, v in parse_qs(url.query).items()}
        op = url.path.rsplit("/", 1)[-1]
        auth = self.headers.get("Authorization", "")
        user = base64.b64decode(auth[6:]).decode().split(":")[0] if auth.startswith("Basic ") else ""
        if not url.path.startswith("/DentalDesktop/WebService/") or not user:
            return self.reply(401 if not user else 404, "")
        if op == "GetAvailableClientList":
            body = "<ArrayOfClientInfo><ClientInfo><ClientId>%s</ClientId><Hostname>%s</Hostname><IsBusy>false</IsBusy></ClientInfo></ArrayOfClientInfo>" % (CLIENT, socket.gethostname())
        elif op == "GetRequestStatusById":
            code = statuses.get(q.get("Id"), -1)
            body = "<RequestStatus><RequestId>%s</RequestId><StatusCode>%d</StatusCode><StatusDescription>%s</StatusDescription></RequestStatus>" % (q.get("Id"), code, "done" if code == 0 else "status %d" % code)
        elif op == "GetCasesInformation":
            folder = os.path.join(DATA, q.get("PatientId", ""))
            cases = sorted(c for c in os.listdir(folder) if os.path.isdir(os.path.join(folder, c))) if q.get("PatientId") and os.path.isdir(folder) else []
            body = "<ArrayOfCaseInfo>%s</ArrayOfCaseInfo>" % "".join(case_xml(q["PatientId"], c) for c in cases)
        elif op == "GetAttachedImage":
            path = [os.path.join(DATA, p, q.get("CaseId", ""), q.get("AttachedImageId", "")) for p in os.listdir(DATA)] if os.path.isdir(DATA) else []
            path = [p for p in path if os.path.isfile(p)]
            if not path:
                return self.reply(404, "")
            body = "<base64Binary>%s</base64Binary>" % base64.b64encode(open(path[0], "rb").read()).decode()
        else:
            statuses[q.get("RequestId")] = command(op, q)
            body = "<string>%s</string>" % q.get("RequestId")
        self.reply(200, body)

    def reply(self, code, body):
        data = body.encode()
        self.send_response(code)
        self.send_header("Content-Type", "application/xml")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

if __name__ == "__main__":
    # The key and certificate that trust-certificate.sh (beside this script) made and had this machine trust.
    cert = os.environ.get("THREESHAPE_CERT", "/etc/ssl/threeshape-standin/standin.pem")
    if not os.path.exists(cert):
        sys.exit("no certificate at %s: run trust-certificate.sh first" % cert)
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 5484), Handler)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(cert)
    server.socket = context.wrap_socket(server.socket, server_side=True)
    server.serve_forever()
