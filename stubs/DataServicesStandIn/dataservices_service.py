#!/usr/bin/env python3
# Loopback stand-in for the data-services web API (108's token host): POST /ds/accesstoken with
# grant_type=password, username and password (the API key after "Ф") issues a JWT (HS256, signed with a key
# made at each start) for the user it is given; any GET (an acknowledgement URL) answers 200 only with a
# bearer JWT that this service signed and that has not expired, and 401 otherwise. No account store: the
# real service's credential check is not rebuilt, only an empty user name or password is refused.
# The notification socket (191, 010): a GET with "Upgrade: websocket" and such a bearer JWT opens a WebSocket
# that speaks STOMP 1.2 (CONNECT -> CONNECTED with heart-beat "<ms>,<ms/2>", SUBSCRIBE to /queue/pm-delivery,
# DISCONNECT); the server sends a newline heartbeat every <ms>. A second live connection of the same user gets
# an ERROR frame (statusCode 1008, code 4001) and is closed; an unknown destination gets an ERROR frame too.
# POST /ds/deliver?username=<user> puts its body, as a MESSAGE frame, to that user's subscribed sockets.
# POST /sso-request (026's Practice Optimizer sign-on) answers a new access token for a JWT signed here, else an errorCode.
# Usage: python3 dataservices_service.py [port] [heart-beat ms]   (defaults 8792, 10000)
import base64, hashlib, hmac, json, os, socket, struct, sys, threading, time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

KEY = os.urandom(32)

def b64(data):
    return base64.urlsafe_b64encode(data).rstrip(b"=").decode()

def unb64(text):
    return base64.urlsafe_b64decode(text + "=" * (-len(text) % 4))

def sign(claims):
    head = b64(json.dumps({"alg": "HS256", "typ": "JWT"}).encode()) + "." + b64(json.dumps(claims).encode())
    return head + "." + b64(hmac.new(KEY, head.encode(), hashlib.sha256).digest())

def verify(token):
    try:
        head, payload, sig = token.split(".")
        good = b64(hmac.new(KEY, (head + "." + payload).encode(), hashlib.sha256).digest())
        claims = json.loads(unb64(payload))
        return claims if hmac.compare_digest(sig, good) and claims["exp"] > time.time() else None
    except (ValueError, KeyError):
        return None

class Handler(BaseHTTPRequestHandler):
    def answer(self, code, body):
        data = json.dumps(body).encode()
        self.send_response(code)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        url = urlsplit(self.path)
        if url.path == "/ds/deliver":
            return self.deliver(parse_qs(url.query).get("username", [""])[0])
        if url.path == "/sso-request":
            return self.sign_on()
        if url.path != "/ds/accesstoken":
            return self.answer(404, {"status": "404", "title": "not_found", "description": url.path})
        q = {k: v[0] for k, v in parse_qs(url.query).items()}
        user, password = q.get("username", ""), q.get("password", "")
        secret, _, api_key = password.partition("\u0424")
        if q.get("grant_type") != "password" or not user or not secret:
            return self.answer(400, {"status": "400", "title": "invalid_grant",
                                     "description": "grant_type=password with a user name and password is required"})
        now = int(time.time())
        claims = {"sub": user, "iat": now, "exp": now + 3600, "apikey": bool(api_key)}
        self.answer(200, {"access_token": sign(claims), "token_type": "bearer", "status": "200"})

    def do_GET(self):
        auth = self.headers.get("Authorization", "")
        claims = verify(auth[7:].strip()) if auth.startswith("Bearer ") else None
        if claims is None:
            return self.answer(401, {"status": "401", "title": "unauthorized", "description": "no valid bearer token"})
        if self.headers.get("Upgrade", "").lower() == "websocket":
            return StompSession(self, claims["sub"]).run()
        self.answer(200, {"acknowledged": urlsplit(self.path).path, "user": claims["sub"]})

    def sign_on(self):
        # 026's Practice Optimizer sign-on (its PracticeOptimizerHost): a form with a JWT that this service
        # signed, the customer id (added_data), its check value and the start page; answers a new access token
        # for that user and page, or an errorCode.
        form = {k: v[0] for k, v in parse_qs(self.rfile.read(int(self.headers.get("Content-Length", "0") or 0)).decode()).items()}
        claims = verify(form.get("access_token", ""))
        if claims is None or not form.get("added_data") or not form.get("check_data"):
            return self.answer(401, {"errorCode": "InvalidToken" if claims is None else "MissingData"})
        now = int(time.time())
        self.answer(200, {"access_token": sign({"sub": claims["sub"], "customer": form["added_data"],
                                                 "page": form.get("start_page", ""), "iat": now, "exp": now + 600})})

    def log_message(self, fmt, *args):
        sys.stderr.write("data-services stand-in: " + fmt % args + "\n")

    def deliver(self, user):
        body = self.rfile.read(int(self.headers.get("Content-Length", "0") or 0)).decode("utf-8")
        with LOCK:
            targets = [s for s in SESSIONS if s.user == user and s.subscription is not None]
        for session in targets:
            session.message(body)
        self.answer(200, {"user": user, "delivered": len(targets)})

QUEUE = "/queue/pm-delivery"
HEARTBEAT_MS = int(sys.argv[2]) if len(sys.argv) > 2 else 10000
SESSIONS, LOCK = [], threading.Lock()

class StompSession:
    """One WebSocket connection speaking STOMP frames (RFC 6455 framing written here)."""
    def __init__(self, handler, user):
        self.handler, self.user, self.subscription, self.open = handler, user, None, True
        self.sock, self.send_lock, self.count = handler.connection, threading.Lock(), 0

    def run(self):
        key = self.handler.headers.get("Sec-WebSocket-Key", "")
        accept = base64.b64encode(hashlib.sha1((key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11").encode()).digest())
        self.handler.log_request(101)
        self.handler.wfile.write(("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\n"
                                  "Sec-WebSocket-Accept: %s\r\n\r\n" % accept.decode()).encode())
        self.handler.wfile.flush()
        self.handler.close_connection = True
        log("socket opened for " + self.user)
        try:
            while self.open:
                opcode, data = self.read_frame()
                if opcode == 8:
                    self.write_frame(8, data[:2])
                    break
                if opcode == 9:
                    self.write_frame(10, data)
                elif opcode in (1, 2):
                    self.on_text(data.decode("utf-8"))
        except (ConnectionError, OSError):
            pass
        finally:
            self.open = False
            with LOCK:
                if self in SESSIONS:
                    SESSIONS.remove(self)
            log("socket closed for " + self.user)

    def read_exact(self, n):
        data = self.handler.rfile.read(n)
        if len(data) < n:
            raise ConnectionError("peer closed")
        return data

    def read_frame(self):
        head = self.read_exact(2)
        length = head[1] & 0x7F
        if length == 126:
            length = struct.unpack(">H", self.read_exact(2))[0]
        elif length == 127:
            length = struct.unpack(">Q", self.read_exact(8))[0]
        mask = self.read_exact(4) if head[1] & 0x80 else b"\0\0\0\0"
        data = self.read_exact(length)
        return head[0] & 0x0F, bytes(b ^ mask[i % 4] for i, b in enumerate(data))

    def write_frame(self, opcode, data):
        size = len(data)
        head = bytes([0x80 | opcode]) + (bytes([size]) if size < 126 else
               (b"\x7e" + struct.pack(">H", size) if size < 65536 else b"\x7f" + struct.pack(">Q", size)))
        with self.send_lock:
            self.sock.sendall(head + data)

    def send(self, command, headers, body=""):
        text = command + "\n" + "".join("%s:%s\n" % kv for kv in headers.items()) + "\n" + body + "\0"
        self.write_frame(1, text.encode("utf-8"))

    def error(self, code, description):
        body = json.dumps({"statusCode": 1008, "errors": [{"code": code, "title": "rejected", "description": description}]})
        self.send("ERROR", {"message": description, "content-type": "application/json"}, body)

    def on_text(self, text):
        if not text.strip("\r\n\0"):
            return log("client heartbeat from " + self.user)
        lines = text.rstrip("\0").split("\n")
        command, headers = lines[0].strip(), {}
        for line in lines[1:]:
            if not line.strip():
                break
            name, _, value = line.partition(":")
            headers[name.strip()] = value.strip()
        log("%s from %s" % (command, self.user))
        if command in ("CONNECT", "STOMP"):
            with LOCK:
                taken = any(s.user == self.user for s in SESSIONS)
                if not taken:
                    SESSIONS.append(self)
            if taken:
                self.error("4001", "Another connection for this account is already open")
                self.write_frame(8, struct.pack(">H", 1008))
                self.open = False
                return
            self.send("CONNECTED", {"version": "1.2", "heart-beat": "%d,%d" % (HEARTBEAT_MS, HEARTBEAT_MS // 2)})
            threading.Thread(target=self.heartbeats, daemon=True).start()
        elif command == "SUBSCRIBE":
            if headers.get("destination") != QUEUE:
                return self.error("4004", "Unknown destination " + headers.get("destination", ""))
            self.subscription = headers.get("id", "0")
        elif command == "DISCONNECT":
            if "receipt" in headers:
                self.send("RECEIPT", {"receipt-id": headers["receipt"]})
            self.subscription = None
        else:
            self.error("4000", "Unsupported command " + command)

    def message(self, body):
        self.count += 1
        self.send("MESSAGE", {"destination": QUEUE, "subscription": self.subscription,
                              "message-id": "%s-%d" % (self.user, self.count), "content-type": "application/json"}, body)

    def heartbeats(self):
        while self.open:
            time.sleep(HEARTBEAT_MS / 1000.0)
            if self.open:
                try:
                    self.write_frame(1, b"\n")
                except OSError:
                    return

def log(text):
    sys.stderr.write("data-services stand-in: " + text + "\n")

ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8792), Handler).serve_forever()
