#!/usr/bin/env python3
# Loopback stand-in for the PreViser assessment service (not PreViser's scoring): answers a posted exam
# with a summary worked out from its sextants. Usage: python3 previser_service.py [port]   (default 8790)
import json, sys
from http.server import BaseHTTPRequestHandler, HTTPServer

PLAQUE = {"None": 0, "Light": 1, "Moderate": 2, "Heavy": 3}

def assess(exam):
    s = exam["Sextants"].values()
    bleeding = sum(1 for x in s if x["BleedingInThisSextant"])
    depth = max(x["DeepestProbingDepth"] for x in s)
    furcation = max(x["HighestFurcationInvolvement"] for x in s)
    plaque = max(PLAQUE[x["MostPlaque"]] for x in s)
    score = 1 + (depth >= 4) + (depth >= 6) + (bleeding >= 3) + (furcation > 0 or plaque == 3)
    return {"patientId": exam["PatientId"], "patient": f'{exam["FirstName"]} {exam["LastName"]}',
            "bleedingSextants": bleeding, "deepestProbingDepth": depth, "highestFurcation": furcation,
            "riskScore": score}

class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        try:
            exam = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))))
            code, body = 200, assess(exam)
        except (ValueError, KeyError, TypeError) as e:
            code, body = 400, {"error": f"invalid exam: {e}"}
        data = json.dumps(body).encode()
        self.send_response(code)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

if __name__ == "__main__":
    HTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8790), Handler).serve_forever()
