#!/usr/bin/env python3
# Loopback stand-in for VALDETIA's web API: answers provider_get?id=N and user_info from the practice data file it is
# started with ({"parent_id": "...", "providers": {"<id>": {"external_id": "..."}}}).
# Usage: python3 valdetia_service.py <data.json> [port]   (default 8791)
import json, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlparse, parse_qs

class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        query = {k: v[0] for k, v in parse_qs(url.query).items()}
        data = json.load(open(sys.argv[1]))
        code, body = 404, {"error": f"unknown request {url.path}"}
        if url.path == "/user_info":
            code, body = 200, {"parent_id": data.get("parent_id")}
        elif url.path == "/provider_get":
            provider = data.get("providers", {}).get(query.get("id", ""))
            code, body = (200, dict(provider, id=query["id"])) if provider else (404, {"error": f'unknown provider {query.get("id")}'})
        out = json.dumps(body).encode()
        self.send_response(code)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(out)))
        self.end_headers()
        self.wfile.write(out)

if __name__ == "__main__":
    HTTPServer(("127.0.0.1", int(sys.argv[2]) if len(sys.argv) > 2 else 8791), Handler).serve_forever()
