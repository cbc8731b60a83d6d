#!/usr/bin/env python3
# Loopback stand-in for the CareCredit financing web service (not CareCredit's own): OAuth tokens for the
# client credentials it is sent, the login that gives the financing page's web token, the prefill of an
# application (kept under a new reference ID and shown on the application page), and the pullback of the
# transactions made for it. As a financing service it reports no transaction ("no financing") unless a
# caller of POST /standin/decision says how the patient's financing ended.
# Usage: python3 carecredit_service.py [port]   (default 8813)
import html, json, re, secrets, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlparse, parse_qs

BASE = "/tmspb/v1.0/"
tokens, web_tokens, prefills, decisions = {}, set(), {}, {}
TEXT = re.compile(r"^[A-Za-z0-9 .,#_@+-]*$")

def err(code, desc, parameter="", kind="error"):
    return code, {"type": kind, "responseCode": code, "responseDesc": desc, "parameter": parameter}

def client(body):
    if body.get("grant_type") != "client_credentials":
        return None, (400, {"error": "unsupported_grant_type", "error_description": "grant_type must be client_credentials"})
    if not body.get("client_id") or not body.get("client_secret"):
        return None, (401, {"error": "invalid_client", "error_description": "client_id and client_secret are required"})
    return body["client_id"], None

def tokengen(body, auth):
    cid, e = client(body)
    if e: return e
    token = secrets.token_hex(16)
    tokens[token] = cid
    return 200, {"access_token": token, "token_type": "Bearer", "expires_in": 3600, "scope": body.get("scope", "")}

def login(body, auth, host):
    cid, e = client(body)
    if e: return e
    web = secrets.token_hex(12)
    web_tokens.add(web)
    return 200, {"webToken": web, "domain": host, "path": "/ccpage"}

def prefill(body, auth):
    mid = body.get("merchantNumber") or ""
    if not re.fullmatch(r"\d{16}", mid):
        return err(400, "Invalid merchant number", "merchantNumber", "validation")
    for k, v in body.items():
        if isinstance(v, str) and not TEXT.match(v):
            return err(400, "Invalid input", k, "validation")
    ref = "RF%08d" % (len(prefills) + 1)
    prefills[ref] = body
    return 200, {"responseCode": 200, "responseDesc": "Success", "referenceId": ref}

def pullback(body, auth):
    ref = body.get("referenceId")
    if ref not in prefills:
        return 200, {"responseCode": 404, "responseDesc": "Unknown reference ID", "transactionDetails": []}
    return 200, {"responseCode": 200, "responseDesc": "Success", "transactionDetails": decisions.get(ref, [])}

def decision(body):
    # How the patient's financing on the page ended: the transaction for the prefilled amount, unless given.
    ref = body.get("referenceId")
    if ref not in prefills:
        return 404, {"error": "unknown referenceId"}
    p = prefills[ref]
    refund = p.get("refundAmount") is not None
    t = {"transactionType": body.get("transactionType", "REFUND" if refund else "PURCHASE"),
         "transactionStatus": body.get("transactionStatus", "Declined"),
         "purchaseAmt": body.get("purchaseAmt", 0 if refund else p.get("purchaseAmount", 0)),
         "refundAmt": body.get("refundAmt", p.get("refundAmount", 0) if refund else 0),
         "practiceMemo": body.get("practiceMemo", ""), "promoCode": body.get("promoCode", "")}
    decisions.setdefault(ref, []).append(t)
    return 200, t

class Handler(BaseHTTPRequestHandler):
    def log_message(self, *args):
        pass

    def send(self, code, body, kind="application/json"):
        data = body.encode() if isinstance(body, str) else json.dumps(body).encode()
        self.send_response(code)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        try:
            body = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))) or b"{}")
        except ValueError:
            return self.send(*err(400, "Invalid input", "body"))
        path = urlparse(self.path).path
        auth = (self.headers.get("Authorization") or "").split(" ")[-1]
        if path == "/standin/decision":
            return self.send(*decision(body))
        call = path[len(BASE):] if path.startswith(BASE) else None
        if call == "tokengen":
            return self.send(*tokengen(body, auth))
        if call == "login":
            return self.send(*login(body, auth, self.headers.get("Host", "127.0.0.1")))
        if call in ("prefill", "getTran"):
            if auth not in tokens:
                return self.send(*err(401, "Unauthorized: missing or unknown OAuth token", "Authorization"))
            return self.send(*(prefill if call == "prefill" else pullback)(body, auth))
        self.send(*err(404, "Unknown call", path))

    def do_GET(self):
        # The application page the financing window opens: the prefilled application of rfID.
        u = urlparse(self.path)
        q = parse_qs(u.query)
        ref, code = q.get("rfID", [""])[0], q.get("code", [""])[0]
        if u.path != "/ccpage/home" or code not in web_tokens or ref not in prefills:
            return self.send(404, "<html><body>Session not found</body></html>", "text/html")
        rows = "".join("<tr><td>%s</td><td>%s</td></tr>" % (html.escape(k), html.escape(str(v))) for k, v in prefills[ref].items())
        self.send(200, "<html><body><h1>Application %s</h1><table>%s</table></body></html>" % (ref, rows), "text/html")

if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8813), Handler).serve_forever()
