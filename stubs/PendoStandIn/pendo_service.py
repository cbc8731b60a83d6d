#!/usr/bin/env python3
# Loopback stand-in for Pendo's track API (analytics, not rebuilt): POST /data/track takes one track event,
# checks that it carries an integration key and the fields a track event needs, and appends it as one JSON
# line to the events file, where a run or a test reads it. Nothing is analysed.
# Usage: python3 pendo_service.py <events file> [port]   (default 8793)
import json, sys, time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

EVENTS = sys.argv[1]

class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        code, body = 200, {"status": "ok"}
        try:
            if self.path.split("?")[0] != "/data/track":
                raise LookupError(self.path)
            if not (self.headers.get("x-pendo-integration-key") or "").strip():
                code, body = 401, {"error": "missing integration key"}
            else:
                sent = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))))
                event = {k.lower(): v for k, v in sent.items()}   # the clients write PascalCase names
                if event.get("type") != "track" or not event.get("event") or not event.get("visitorid") \
                        or not isinstance(event.get("timestamp"), int):
                    raise ValueError("a track event needs type 'track', event, visitorId and a numeric timestamp")
                event["received"] = int(time.time() * 1000)
                with open(EVENTS, "a", encoding="utf-8") as f:
                    f.write(json.dumps(event) + "\n")
        except LookupError as e:
            code, body = 404, {"error": f"no such endpoint: {e}"}
        except (ValueError, AttributeError) as e:
            code, body = 400, {"error": f"invalid track event: {e}"}
        data = json.dumps(body).encode()
        self.send_response(code)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.send_header("Connection", "close")   # else Mono's client may reuse the socket this server closes
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, fmt, *args):
        sys.stderr.write("pendo stand-in: " + fmt % args + "\n")

ThreadingHTTPServer(("127.0.0.1", int(sys.argv[2]) if len(sys.argv) > 2 else 8793), Handler).serve_forever()
