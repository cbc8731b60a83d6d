#!/usr/bin/env python3
# Loopback stand-in for the payments data service (DsoPayHost) that 168's DataServicesDao calls: it is not
# the real text-to-pay service and sends no text. POST /dsopay/requesttopay checks the request it is sent
# (bearer token present, messageTo of +1 and 10 digits, paymentAmount above 0, patientId and
# practiceDataServicesId present) and answers 400 with the faults found; a valid request is declined (402,
# "Text to pay is not enabled for this account") unless the stand-in was started with --accept, then 200
# with a transaction id. POST /dsopay/registration/<id> keeps the merchant registration that 168 sends
# ({WorldpaySettings, DataId}) in memory under <id>, or a new id when none is given, and answers it as
# data.midRegistrationId (200; 400 when the account id, acceptor id or token is missing);
# DELETE /dsopay/registration/<id> removes it (200, or 404 if unknown).
# Usage: python3 requesttopay_service.py [port] [--accept]   (default port 8805)
import json, re, sys, uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

ACCEPT = "--accept" in sys.argv
REGISTRATIONS = {}

class Handler(BaseHTTPRequestHandler):
    def answer(self, code, body):
        data = json.dumps(body).encode()
        self.send_response(code)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def body(self):
        length = int(self.headers.get("Content-Length") or 0)
        try:
            return json.loads(self.rfile.read(length) or b"{}")
        except ValueError:
            return None

    def do_POST(self):
        request = self.body()
        if not self.headers.get("Authorization", "").startswith("Bearer ") or len(self.headers["Authorization"]) <= 7:
            return self.answer(401, {"statusCode": 401, "errors": [{"message": "No bearer token"}]})
        if request is None:
            return self.answer(400, {"statusCode": 400, "errors": [{"message": "Body is not JSON"}]})
        if self.path.startswith("/dsopay/registration/"):
            settings = request.get("WorldpaySettings") or {}
            missing = [k for k in ("AccountId", "AcceptorId", "AccountToken") if not settings.get(k)]
            if missing:
                return self.answer(400, {"status": "400", "statusCode": "400", "path": self.path,
                                         "error": "Merchant credentials lack " + ", ".join(missing)})
            key = self.path.rsplit("/", 1)[1]
            if key in ("", "0"):  # no registration yet (168 keeps "0" until one is made)
                key = str(uuid.uuid4())
            REGISTRATIONS[key] = request
            return self.answer(200, {"status": "200", "statusCode": "200", "path": self.path, "data": {
                "status": "Registered", "midRegistrationId": key,
                "message": "Merchant %s registered for terminal %s" % (settings["AcceptorId"], settings.get("TerminalId") or "")}})
        if self.path != "/dsopay/requesttopay":
            return self.answer(404, {"statusCode": 404})
        errors = []
        if not re.fullmatch(r"\+1\d{10}", request.get("messageTo") or ""):
            errors.append({"code": "400", "title": "Invalid request", "description": "messageTo is not a 10-digit phone number"})
        try:
            if float(request.get("paymentAmount") or 0) <= 0:
                errors.append({"code": "400", "title": "Invalid request", "description": "paymentAmount must be above 0"})
        except ValueError:
            errors.append({"code": "400", "title": "Invalid request", "description": "paymentAmount is not a number"})
        for field in ("patientId", "practiceDataServicesId"):
            if not request.get(field):
                errors.append({"code": "400", "title": "Invalid request", "description": field + " is missing"})
        if errors:
            return self.answer(400, {"statusCode": 400, "errors": errors})
        if not ACCEPT:
            return self.answer(402, {"statusCode": 402, "errors": [{"code": "402", "title": "Declined", "description": "Text to pay is not enabled for this account"}]})
        return self.answer(200, {"statusCode": 200, "data": {"transactionId": str(uuid.uuid4())}})

    def do_DELETE(self):
        key = self.path.rsplit("/", 1)[1]
        if REGISTRATIONS.pop(key, None) is None:
            return self.answer(404, {"statusCode": "404"})
        return self.answer(200, {"statusCode": "200"})

    def log_message(self, fmt, *args):
        sys.stderr.write("requesttopay: " + (fmt % args) + "\n")

port = int(next((a for a in sys.argv[1:] if a.isdigit()), "8805"))
ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
