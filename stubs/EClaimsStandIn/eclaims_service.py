#!/usr/bin/env python3
# Loopback stand-in for the e-claims web API (266 ClaimsApi, 208 SubmitClaimsForComparison); the real
# clearing house can't be had. Every request needs a bearer JWT that the data-services stand-in
# (stubs/DataServicesStandIn, DATASERVICES_URL, default http://127.0.0.1:8792) accepts, else 401 (code 4011).
#   POST /v1/etransapi/claims       a JSON list of claims. Each is checked for what a payer needs (submitter
#                                   claim id, patient and subscriber names, payer id, a 10-digit billing NPI,
#                                   service lines); any miss answers 400 with code-4001 errors whose source is
#                                   "claimList[i].<field>", and nothing is kept. Otherwise the claims are kept
#                                   (status "Received") and 200 lists them. With the header DTXAPIEnabled: false
#                                   (208's comparison, "Dupe Stack") the claims are only compared: each answer
#                                   line says whether a kept claim has the same patient, service date and total.
#   POST /v1/etransapi/attachments  {"submitterClaimIdNumber", "claimAttachments"}: added to a kept claim (400 if
#                                   the claim is unknown or no attachment is given).
#   GET  /v1/etransapi/claimstatus  the CLAIM_STATUS message (as the socket delivers it) for this user's kept,
#                                   unacknowledged claims; each read moves a claim on one step, derived from the
#                                   claim: Received -> Accepted -> Paid (amountPaid = totalCharges - patientAmtPaid).
#   GET  /v1/etransapi/ack/<id>     the acknowledge URL that the message lists: marks that status as taken.
# Usage: python3 eclaims_service.py [port]   (default 8798, 132's eclaims_host)
import json, os, re, sys, threading, time, urllib.request, urllib.error
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

DATASERVICES = os.environ.get("DATASERVICES_URL", "http://127.0.0.1:8792").rstrip("/")
CLAIMS = {}          # (user, submitterClaimIdNumber) -> record
LOCK = threading.Lock()
STEPS = ["Received", "Accepted", "Paid"]

def user_of(auth):
    """The token's user as the data-services stand-in reports it, or None."""
    if not auth or not auth.startswith("Bearer "):
        return None
    req = urllib.request.Request(DATASERVICES + "/ds/verify", headers={"Authorization": auth})
    try:
        with urllib.request.urlopen(req, timeout=10) as r:
            body = r.read().decode() or "{}"
            return json.loads(body).get("user") or "user"
    except (urllib.error.URLError, ValueError):
        return None

def get(d, path):
    for p in path.split("."):
        d = d.get(p) if isinstance(d, dict) else None
    return d

def check(claim, i):
    errors = []
    def need(path, text, ok=None):
        v = get(claim, path)
        good = ok(v) if ok else (v not in (None, "") and (not isinstance(v, str) or v.strip()))
        if not good:
            errors.append({"code": "4001", "title": "Invalid claim", "description": "4001: " + text,
                           "source": "claimList[%d].%s" % (i, path)})
    need("submitterClaimIdNumber", "Missing submitter claim id")
    need("patient.patientInfo.lastOrgName", "Missing patient last name")
    need("patient.patientInfo.firstName", "Missing patient first name")
    need("payer.payerId", "Missing payer id")
    need("payer.subscriberEntityInfo.lastOrgName", "Missing subscriber last name")
    need("billingProvider.npiNbr", "Billing provider NPI must be 10 digits",
         lambda v: isinstance(v, str) and re.fullmatch(r"\d{10}", v) is not None)
    need("serviceLines", "No service lines", lambda v: isinstance(v, list) and len(v) > 0)
    return errors

def money(v):
    try:
        return float(v or 0)
    except (TypeError, ValueError):
        return 0.0

class Handler(BaseHTTPRequestHandler):
    def answer(self, code, body):
        data = json.dumps(body).encode()
        self.send_response(code)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def route(self):
        return "/" + "/".join(p for p in self.path.split("?")[0].split("/") if p)

    def authorised(self):
        user = user_of(self.headers.get("Authorization"))
        if user is None:
            self.answer(401, {"statusCode": 401, "errors": [{"code": "4011", "title": "Unauthorized",
                              "description": "4011: no valid token", "source": "Authorization"}]})
        return user

    def body(self):
        return json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))) or b"null")

    def do_POST(self):
        path = self.route()
        user = self.authorised()
        if user is None:
            return
        try:
            payload = self.body()
        except ValueError:
            return self.answer(400, {"statusCode": 400, "errors": [{"code": "4000", "description": "4000: body is not JSON", "source": ""}]})
        if path == "/v1/etransapi/claims":
            return self.claims(user, payload if isinstance(payload, list) else [])
        if path == "/v1/etransapi/attachments":
            return self.attachments(user, payload or {})
        self.answer(404, {"statusCode": 404, "errors": []})

    def claims(self, user, claims):
        if not claims:
            return self.answer(400, {"statusCode": 400, "errors": [{"code": "4000", "description": "4000: no claims", "source": "claimList"}]})
        errors = [e for i, c in enumerate(claims) for e in check(c, i)]
        if errors:
            sys.stderr.write("eclaims: refused: %s\n" % "; ".join(e["source"] + " " + e["description"] for e in errors))
            return self.answer(400, {"statusCode": 400, "errors": errors, "data": []})
        now = time.strftime("%Y-%m-%dT%H:%M:%S")
        data = []
        with LOCK:
            if self.headers.get("DTXAPIEnabled", "").lower() == "false":
                for c in claims:
                    same = [k[1] for k, r in CLAIMS.items() if k[0] == user and k[1] != c["submitterClaimIdNumber"]
                            and get(r["claim"], "patient.patientInfo.lastOrgName") == get(c, "patient.patientInfo.lastOrgName")
                            and r["claim"].get("serviceDate") == c.get("serviceDate")
                            and money(r["claim"].get("totalCharges")) == money(c.get("totalCharges"))]
                    state = "Duplicate of " + ",".join(same) if same else "Unique"
                    sys.stderr.write("eclaims: compared %s: %s\n" % (c["submitterClaimIdNumber"], state))
                    data.append({"submitterClaimId": c["submitterClaimIdNumber"], "receivedTime": now,
                                 "statusSource": "DupeStack", "claimState": state})
            else:
                for c in claims:
                    key = (user, c["submitterClaimIdNumber"])
                    old = CLAIMS.get(key)
                    CLAIMS[key] = {"claim": c, "step": 0, "acked": False, "etrans": "E%06d" % (len(CLAIMS) + 1) if not old else old["etrans"],
                                   "attachments": list(c.get("claimAttachments") or []), "date": time.time()}
                    data.append({"submitterClaimId": c["submitterClaimIdNumber"], "receivedTime": now,
                                 "statusSource": "eclaims", "claimState": "Received"})
        self.answer(200, {"statusCode": 200, "errors": [], "warnings": [], "data": data, "meta": {"correlationId": str(len(CLAIMS))}})

    def attachments(self, user, payload):
        key = (user, payload.get("submitterClaimIdNumber"))
        files = payload.get("claimAttachments") or []
        with LOCK:
            if key not in CLAIMS or not files:
                return self.answer(400, {"statusCode": 400, "errors": [{"code": "4001", "title": "Invalid attachment",
                    "description": "4001: unknown claim or no attachment", "source": "claimList[0].submitterClaimIdNumber"}]})
            CLAIMS[key]["attachments"].extend(files)
            CLAIMS[key]["acked"] = False
        self.answer(200, {"statusCode": 200, "errors": [], "warnings": [], "data": "%d attachment(s) kept" % len(files)})

    def do_GET(self):
        path = self.route()
        user = self.authorised()
        if user is None:
            return
        host = "http://%s:%d" % self.server.server_address[:2]
        if path == "/v1/etransapi/claimstatus":
            data, acks = [], []
            with LOCK:
                for (u, cid), r in CLAIMS.items():
                    if u != user or r["acked"]:
                        continue
                    r["step"] = min(r["step"] + 1, len(STEPS) - 1)
                    c, state = r["claim"], STEPS[r["step"]]
                    paid = money(c.get("totalCharges")) - money(c.get("patientAmtPaid")) if state == "Paid" else 0.0
                    status = {"practiceManagementSystemClaimId": cid, "claimStatus": state, "etransClaimId": r["etrans"],
                              "claimStatusDetail": "%s by %s" % (state, get(c, "payer.payerName") or get(c, "payer.payerId")),
                              "claimStatusSource": "eclaims", "claimStatusDate": time.time() * 1000.0, "amountPaid": round(paid, 2),
                              "payerRefNumber": "P" + r["etrans"][1:], "payerStatusDate": time.strftime("%Y%m%d")}
                    if state == "Paid":
                        status["paymentDate"] = time.strftime("%Y%m%d")
                    if r["attachments"]:
                        status["attachmentStatusDTO"] = {"neaNumber": "N" + r["etrans"][1:], "attachmentStatus": "Accepted",
                            "attachmentStatusDetail": "%d file(s)" % len(r["attachments"]), "attachmentStatusDate": time.strftime("%Y%m%d"),
                            "fileName": (r["attachments"][0] or {}).get("fileName", "") if isinstance(r["attachments"][0], dict) else ""}
                    data.append(status)
                    acks.append("%s/v1/etransapi/ack/%s" % (host, r["etrans"]))
            return self.answer(200, {"serviceDataType": "CLAIM_STATUS", "version": "1", "data": data, "acknowledgeUrls": acks})
        m = re.fullmatch(r"/v1/etransapi/ack/(\w+)", path)
        if m:
            with LOCK:
                hit = [r for (u, _), r in CLAIMS.items() if u == user and r["etrans"] == m.group(1)]
                for r in hit:
                    r["acked"] = r["step"] == len(STEPS) - 1
            return self.answer(200 if hit else 404, {"acknowledged": m.group(1) if hit else None})
        self.answer(404, {"statusCode": 404, "errors": []})

    def log_message(self, fmt, *args):
        sys.stderr.write("eclaims: " + fmt % args + "\n")

if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8798
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
