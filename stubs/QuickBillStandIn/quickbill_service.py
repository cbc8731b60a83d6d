#!/usr/bin/env python3
# Loopback stand-in for the QuickBill statements web service that 188's QuickBillService calls (host from
# QuickBill.txt [SERVER] QBServer/QBProtocol beside the exes). It is not the real service: it prints and
# sends nothing. Every call needs HTTP Basic credentials "<account id>:<password>" whose account id is the one
# in the path (else 401). It answers from what it is sent:
#   POST   /v1/account/<id>/submission            the statement groups are checked (a sender name; each statement
#          a recipient id and last name, a delivery, an address when mailed, an e-mail address when sent
#          electronically); faults give 400 with one error each, else 202 with a new submission id (the
#          submissions are kept in memory).
#   GET    /v1/account/<id>                        200 with the account's statements settings kept here.
#   GET    /v1/security/merchant-credentials/public-key   200 with the RSA public key (PEM) made at start.
#   PUT    /v1/account/<id>/merchant-credentials   accountId must be given and acceptorId, accountToken and
#          terminalId must decrypt with the private key (RSA PKCS#1 v1.5, base64); else 400; kept, 200.
#   DELETE /v1/account/<id>/merchant-credentials   200 when credentials were kept, else 404.
#   POST   /v1/account/<id>/dataservices-create    200 with a new eTrans login (customerNumber, stateCode and
#          productType must be given), 409 when the account has one.
#   PUT    /v1/account/<id>/dataservices-link      202 when a dataServicesId is given, else 400.
# Usage: python3 quickbill_service.py [port]   (default 47861; needs openssl)
import base64, itertools, json, os, subprocess, sys, tempfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

KEYDIR = tempfile.mkdtemp(prefix="quickbill-")
PRIVATE = os.path.join(KEYDIR, "key.pem")
subprocess.run(["openssl", "genrsa", "-out", PRIVATE, "2048"], check=True, capture_output=True)
PUBLIC = subprocess.run(["openssl", "rsa", "-in", PRIVATE, "-pubout"], check=True, capture_output=True).stdout.decode()
SUBMISSIONS, CREDENTIALS, IDS = {}, {}, itertools.count(1001)
ETRANS, LINKS = {}, {}


def decrypt(value):
    try:
        data = base64.b64decode(value or "", validate=True)
    except ValueError:
        return None
    run = subprocess.run(["openssl", "pkeyutl", "-decrypt", "-inkey", PRIVATE, "-pkeyopt", "rsa_padding_mode:pkcs1"],
                         input=data, capture_output=True)
    return run.stdout.decode("utf-8", "replace") if run.returncode == 0 and data else None


def error(code, description, source=""):
    return {"code": code, "title": "Invalid request", "description": description, "source": source}


class Handler(BaseHTTPRequestHandler):
    def answer(self, code, body):
        body["statusCode"] = str(code)
        data = json.dumps(body).encode()
        self.send_response(code)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def account(self):
        """The account id of the path when the Basic credentials name it, else None."""
        auth = self.headers.get("Authorization", "")
        try:
            user, _, password = base64.b64decode(auth[6:]).decode().partition(":") if auth.startswith("Basic ") else ("", "", "")
        except ValueError:
            return None
        parts = self.path.strip("/").split("/")
        if len(parts) >= 3 and parts[:2] == ["v1", "account"]:
            return parts[2] if user == parts[2] and password else None
        return user if user and password else None

    def body(self):
        length = int(self.headers.get("Content-Length") or 0)
        try:
            return json.loads(self.rfile.read(length) or b"{}")
        except ValueError:
            return None

    def refuse(self):
        self.answer(401, {"errors": [error("401", "Missing or wrong QuickBill account credentials")]})

    def do_GET(self):
        account = self.account()
        if account is None:
            return self.refuse()
        if self.path == "/v1/security/merchant-credentials/public-key":
            return self.answer(200, {"data": {"PublicKey": PUBLIC}})
        if self.path.rstrip("/") == "/v1/account/" + account:
            kept = [s for s in SUBMISSIONS.values() if s["account"] == account]
            return self.answer(200, {"data": {"accountId": account, "submissions": len(kept)}})
        self.answer(404, {"errors": [error("404", "Unknown resource " + self.path)]})

    def do_POST(self):
        account = self.account()
        if account is None:
            return self.refuse()
        if self.path == "/v1/account/%s/dataservices-create" % account:
            return self.create_dataservices(account, self.body() or {})
        if self.path != "/v1/account/%s/submission" % account:
            return self.answer(404, {"errors": [error("404", "Unknown resource " + self.path)]})
        request = self.body()
        if request is None:
            return self.answer(400, {"errors": [error("400", "Body is not JSON")]})
        errors, count = [], 0
        groups = request.get("statementGroups") or []
        if not groups:
            errors.append(error("400", "No statement group", "statementGroups"))
        for g, group in enumerate(groups):
            if not ((group.get("sender") or {}).get("name") or "").strip():
                errors.append(error("400", "Statement group has no sender", "statementGroups[%d].sender" % g))
            for s, st in enumerate(group.get("statements") or []):
                count += 1
                where = "statementGroups[%d].statements[%d]" % (g, s)
                if not st.get("legacyRecipientId"):
                    errors.append(error("400", "Statement has no recipient id", where))
                if not (st.get("recipientLastName") or "").strip():
                    errors.append(error("400", "Statement has no last name", where))
                if not (st.get("sendByMail") or st.get("sendElectronically") or st.get("sendByText")):
                    errors.append(error("400", "Statement has no delivery", where))
                if st.get("sendByMail") and not ((st.get("recipientAddress") or {}).get("addressLine1") or "").strip():
                    errors.append(error("400", "Mailed statement has no address", where))
                if st.get("sendElectronically") and "@" not in (st.get("recipientEmailAddress") or ""):
                    errors.append(error("400", "Electronic statement has no e-mail address", where))
        if groups and not count:
            errors.append(error("400", "No statements", "statementGroups"))
        if errors:
            return self.answer(400, {"errors": errors})
        sid = next(IDS)
        SUBMISSIONS[sid] = {"account": account, "statements": count}
        self.answer(202, {"data": {"submissionId": sid}, "meta": {"statements": count}})

    def do_PUT(self):
        account = self.account()
        if account is None:
            return self.refuse()
        if self.path == "/v1/account/%s/dataservices-link" % account:
            return self.link_dataservices(account, self.body() or {})
        if self.path != "/v1/account/%s/merchant-credentials" % account:
            return self.answer(404, {"errors": [error("404", "Unknown resource " + self.path)]})
        request = self.body() or {}
        wpc = request.get("worldpayCredentials") or {}
        errors = [] if (wpc.get("accountId") or "").strip() else [error("400", "accountId is missing", "accountId")]
        clear = {}
        for field in ("acceptorId", "accountToken", "terminalId"):
            clear[field] = decrypt(wpc.get(field))
            if not clear[field]:
                errors.append(error("400", field + " is missing or does not decrypt with the service's key", field))
        if errors:
            return self.answer(400, {"errors": errors})
        CREDENTIALS[account] = dict(clear, accountId=wpc["accountId"], posProvider=request.get("posProvider"))
        self.answer(200, {})

    def create_dataservices(self, account, request):
        # An eTrans (data services) login for the account, made once: customerNumber, stateCode and productType
        # must be given; a second create for the account gives 409.
        missing = [f for f in ("customerNumber", "stateCode", "productType") if not (request.get(f) or "").strip()]
        if missing:
            return self.answer(400, {"errors": [error("400", f + " is missing", f) for f in missing]})
        if account in ETRANS:
            return self.answer(409, {"errors": [error("409", "A data services account exists for " + account)]})
        ETRANS[account] = {"username": "qb" + account + "-" + request["stateCode"].lower(), "password": base64.b32encode(os.urandom(10)).decode()}
        self.answer(200, {"data": ETRANS[account]})

    def link_dataservices(self, account, request):
        # Links the QuickBill account with an eTrans login (dataServicesId); 202 when linked.
        if not (request.get("dataServicesId") or "").strip():
            return self.answer(400, {"errors": [error("400", "dataServicesId is missing", "dataServicesId")]})
        LINKS[account] = request["dataServicesId"]
        self.answer(202, {"meta": {"correlationId": "link-%s-%s" % (account, request["dataServicesId"])}})

    def do_DELETE(self):
        account = self.account()
        if account is None:
            return self.refuse()
        if self.path != "/v1/account/%s/merchant-credentials" % account:
            return self.answer(404, {"errors": [error("404", "Unknown resource " + self.path)]})
        if CREDENTIALS.pop(account, None) is None:
            return self.answer(404, {"errors": [error("404", "No merchant credentials for this account")]})
        self.answer(200, {})

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 47861), Handler).serve_forever()
