#!/usr/bin/env python3
# Loopback stand-in for iDent's "services2" SOAP web service that BridaTo's WebSync (224) calls (document/literal,
# namespace http://services2.ident.com/). It answers from the practice accounts in the data file it is started with:
#   {"accounts": {"<user>": {"password": "...",
#       "account_requests": [{first_name, last_name, middle_initial, address1, address2, city, state_code, zip_code,
#                             area_code, phone, ssn, email, username, password, create_date, family_id}, ...],
#       "updated_patients": [{first, last, middle_initial, preferred, title, street1, ..., patient_id, note, submit_date}, ...],
#       "payments": [{patient_id, family_id, payment_type, response_type, payment_amount, create_date, ...}, ...],
#       "confirmed_appointments": [{appointment_id}, ...],
#       "questionnaire_responses": "<PatientQuestionnaires><QuestionnaireData>...</QuestionnaireData>...</PatientQuestionnaires>",
#       "update": {"version": "<number>", "url": "<download url>"}}}}
# A user/password that the file does not hold is refused (verifyAccount false, the downloads a SOAP fault).
# Questionnaires and correspondence settings sent to it are written beside the data file; a GET serves the file of
# that folder that an update's url names.
# Usage: python3 ident_service.py <data.json> [port]   (default 8799); the setting Ident\IdentWebServiceURL
# points WebSync at http://127.0.0.1:<port>/services2Service.
import base64, gzip, json, os, sys
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, HTTPServer
from xml.sax.saxutils import escape

NS = "http://services2.ident.com/"
SOAP = "http://schemas.xmlsoap.org/soap/envelope/"

def rows(tag, records):
    if not records:
        return ""
    out = ["<%ss>" % tag]
    for r in records:
        out.append("<%s>%s</%s>" % (tag, "".join("<%s>%s</%s>" % (k, escape(str(v)), k) for k, v in r.items()), tag))
    out.append("</%ss>" % tag)
    return "".join(out)

class Fault(Exception):
    pass

def answer(op, args, data, folder):
    accounts = data.get("accounts", {})
    account = accounts.get(args.get("username", ""))
    valid = account is not None and account.get("password") == args.get("password")
    if op == "verifyAccount":
        return "true" if valid else "false"
    if not valid:
        raise Fault("Invalid username or password")
    if op == "downloadPatientRequestedAccountInformation":
        return escape(rows("request", account.get("account_requests", [])))
    if op == "downloadUpdatedPatientInformation":
        return escape(rows("patient", account.get("updated_patients", [])))
    if op == "downloadPaymentInformation":
        return escape(rows("payment", account.get("payments", [])))
    if op == "getConfirmedAppointments":
        return escape(rows("appointment", account.get("confirmed_appointments", [])))
    if op == "checkAvailableUpdates":
        update = account.get("update")
        try:
            newer = update and int(update["version"]) > int(args.get("version") or 0)
        except ValueError:
            newer = False
        return escape("<update><version>%s</version><url>%s</url></update>" % (update["version"], escape(update["url"]))) if newer else ""
    if op == "getCommTypesEnabledStatus":
        path = os.path.join(folder, args["username"] + ".commtypes.xml")
        return escape(open(path).read()) if os.path.exists(path) else ""
    if op == "setCommTypesEnabledStatus":
        open(os.path.join(folder, args["username"] + ".commtypes.xml"), "w").write(args.get("xmlSet", ""))
        return "true"
    if op == "downloadQuestionnaireResponseSets":
        # The response sets that the account's patients filled in on the portal, gzip-compressed as WebSync reads them.
        responses = account.get("questionnaire_responses")
        return base64.b64encode(gzip.compress(responses.encode())).decode() if responses else ""
    if op == "uploadQuestionnaires":
        raw = base64.b64decode(args.get("data", "") or "")
        open(os.path.join(folder, args["username"] + ".questionnaires.bin"), "wb").write(raw)
        return "true"
    raise Fault("Unknown operation " + op)

class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        call = ET.fromstring(body).find("{%s}Body" % SOAP)[0]
        op = call.tag.split("}")[-1]
        args = {c.tag.split("}")[-1]: (c.text or "") for c in call}
        data_file = sys.argv[1]
        try:
            result = answer(op, args, json.load(open(data_file)), os.path.dirname(os.path.abspath(data_file)))
            inner = '<%sResponse xmlns="%s"><%sResult>%s</%sResult></%sResponse>' % (op, NS, op, result, op, op)
            code = 200
        except Fault as f:
            inner = "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>%s</faultstring></soap:Fault>" % escape(str(f))
            code = 500
        out = ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="%s"><soap:Body>%s</soap:Body></soap:Envelope>' % (SOAP, inner)).encode()
        self.send_response(code)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(out)))
        self.end_headers()
        self.wfile.write(out)

    def do_GET(self):
        # The update downloads that checkAvailableUpdates names: files in the data file's folder.
        folder = os.path.dirname(os.path.abspath(sys.argv[1]))
        path = os.path.join(folder, os.path.basename(self.path.split("?")[0]))
        if not os.path.isfile(path):
            self.send_response(404)
            self.end_headers()
            return
        out = open(path, "rb").read()
        self.send_response(200)
        self.send_header("Content-Type", "application/octet-stream")
        self.send_header("Content-Length", str(len(out)))
        self.end_headers()
        self.wfile.write(out)

    def log_message(self, fmt, *a):
        sys.stderr.write("ident_service: " + fmt % a + "\n")

if __name__ == "__main__":
    HTTPServer(("127.0.0.1", int(sys.argv[2]) if len(sys.argv) > 2 else 8799), Handler).serve_forever()
