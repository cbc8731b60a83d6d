#!/usr/bin/env python3
# Loopback stand-in for the eServices AutoReg SOAP service (RPC/encoded) that the registration wizard (253)
# calls through its proxy AutoRegControllerService (address: the setting
# eServicesRegistrationWizard_AutoReg_AutoRegControllerService in eServicesRegistrationWizard.exe.config).
# It is not the real service: it registers nothing outside this process and sends no mail. It answers from
# what it is sent, keeping the practices it registered in memory:
#   exists(user_id_nbr, qb_customer_nbr)     the practice kept under that user id, with its registration flags
#                                            (isRegisteredETransPractice, isRegisteredQBPractice); an unknown id
#                                            comes back with both false.
#   processPracticeAutoReg(practice, providers)  registers the services asked for (registerEtrans, registerQB):
#          eClaims needs at least one provider with a tax id, QuickBill a payment method (CHECK with account and
#          routing number, CRDCARD with card number, expiry and holder, or existing billing); a service already
#          registered, or a fault, comes back unregistered with its message; else a login from the user id and
#          a new password.
# Usage: python3 autoreg_service.py [port]   (default 47830)
import secrets, sys, threading
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

XSI = "http://www.w3.org/2001/XMLSchema-instance"
RESPONSE_NS = "http://autoreg-host.example/AutoEnroll/services/AutoRegController"
TYPE_NS = "urn:AutoRegController"
PRACTICES, LOCK = {}, threading.Lock()


def local(tag):
    return tag.rsplit("}", 1)[-1]


def value(elem, refs):
    """An encoded value: text, a struct (dict) or an array (list), following href references."""
    href = elem.get("href")
    if href:
        elem = refs[href.lstrip("#")]
    if elem.get("{%s}nil" % XSI) in ("true", "1"):
        return None
    children = list(elem)
    if not children:
        return elem.text or ""
    if local(elem.tag) == "Array" or any(c.get("{http://schemas.xmlsoap.org/soap/encoding/}arrayType") for c in [elem]):
        return [value(c, refs) for c in children]
    return {local(c.tag): value(c, refs) for c in children}


def parse(body):
    env = ET.fromstring(body)
    soap_body = next(c for c in env if local(c.tag) == "Body")
    refs = {e.get("id"): e for e in soap_body.iter() if e.get("id")}
    call = next(c for c in soap_body if not c.get("id"))
    return local(call.tag), {local(p.tag): value(p, refs) for p in call}


def truthy(v):
    return str(v).lower() in ("true", "1")


def struct(type_name, fields):
    out = []
    for name, v in fields.items():
        if isinstance(v, bool):
            out.append('<%s xsi:type="xsd:boolean">%s</%s>' % (name, "true" if v else "false", name))
        elif v is None:
            out.append('<%s xsi:nil="true"/>' % name)
        else:
            out.append('<%s xsi:type="xsd:string">%s</%s>' % (name, escape(str(v)), name))
    return '<multiRef id="id0" xsi:type="ns2:%s" xmlns:ns2="%s">%s</multiRef>' % (type_name, TYPE_NS, "".join(out))


def envelope(method, type_name, fields):
    return ('<?xml version="1.0" encoding="utf-8"?><soapenv:Envelope xmlns:soapenv="http://schemas.xmlsoap.org/soap/envelope/"'
            ' xmlns:xsd="http://www.w3.org/2001/XMLSchema" xmlns:xsi="%s"><soapenv:Body'
            ' soapenv:encodingStyle="http://schemas.xmlsoap.org/soap/encoding/"><ns1:%sResponse xmlns:ns1="%s">'
            '<%sReturn href="#id0"/></ns1:%sResponse>%s</soapenv:Body></soapenv:Envelope>'
            % (XSI, method, RESPONSE_NS, method, method, struct(type_name, fields)))


def exists(args):
    uid = (args.get("user_id_nbr") or "").strip()
    with LOCK:
        kept = dict(PRACTICES.get(uid, {}))
    practice = {k: v for k, v in kept.items() if isinstance(v, (str, bool))}
    practice.update({"user_Id_Nbr": uid, "QB_Customer_Nbr": args.get("qb_customer_nbr") or kept.get("QB_Customer_Nbr"),
                     "isRegisteredETransPractice": bool(kept.get("etrans")), "isRegisteredQBPractice": bool(kept.get("qb"))})
    return envelope("exists", "Practice", practice)


def payment_fault(p):
    if truthy(p.get("existingBilling")):
        return None
    method = p.get("method_Payment_CM")
    if method == "CHECK":
        if not p.get("bank_Account_Nbr") or not (p.get("bank_Routing_Nbr") or "").isdigit() or len(p.get("bank_Routing_Nbr")) != 9:
            return "A checking account number and a nine-digit routing number are required."
        return None
    if method == "CRDCARD":
        if not (p.get("credit_Card_Nbr") or "").replace(" ", "").isdigit() or not p.get("card_Exp_Date") or not p.get("card_Holder_Name"):
            return "A card number, expiration date and card holder name are required."
        return None
    return "No payment method was given."


def register(args):
    p = args.get("practice") or {}
    providers = [x for x in (args.get("providers") or []) if isinstance(x, dict)]
    uid = (p.get("user_Id_Nbr") or "").strip()
    result = {"etransRegStatus": False, "etransLogin": "", "etransPassword": "", "etransMessageTxt": "",
              "qbRegStatus": False, "qbLogin": "", "qbPassword": "", "qbMessageTxt": ""}
    if not uid or not p.get("practice_Name"):
        result["etransMessageTxt"] = result["qbMessageTxt"] = "The practice name and customer id are required."
        return envelope("processPracticeAutoReg", "Registered", result)
    with LOCK:
        kept = PRACTICES.setdefault(uid, {})
        kept.update({k: v for k, v in p.items() if isinstance(v, str)})
        if truthy(p.get("registerEtrans")):
            if kept.get("etrans"):
                result["etransMessageTxt"] = "This practice is already registered for eClaims."
            elif not any(x.get("tax_ID_Nbr") for x in providers):
                result["etransMessageTxt"] = "At least one provider with a tax id is required for eClaims."
            else:
                kept["etrans"] = True
                result.update(etransRegStatus=True, etransLogin="ET" + uid, etransPassword=secrets.token_hex(4))
        if truthy(p.get("registerQB")):
            fault = payment_fault(p)
            if kept.get("qb"):
                result["qbMessageTxt"] = "This practice is already registered for QuickBill."
            elif fault:
                result["qbMessageTxt"] = fault
            else:
                kept["qb"] = True
                result.update(qbRegStatus=True, qbLogin="QB" + uid, qbPassword=secrets.token_hex(4))
    return envelope("processPracticeAutoReg", "Registered", result)


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        try:
            method, args = parse(body)
            handler = {"exists": exists, "processPracticeAutoReg": register}.get(method)
            if handler is None:
                raise ValueError("No such operation: " + method)
            data, code = handler(args).encode(), 200
        except Exception as e:  # a SOAP fault, which the proxy raises as SoapException
            data = ('<?xml version="1.0" encoding="utf-8"?><soapenv:Envelope xmlns:soapenv="http://schemas.xmlsoap.org/soap/envelope/">'
                    '<soapenv:Body><soapenv:Fault><faultcode>soapenv:Client</faultcode><faultstring>%s</faultstring>'
                    '</soapenv:Fault></soapenv:Body></soapenv:Envelope>' % escape(str(e))).encode()
            code = 500
        self.send_response(code)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, fmt, *a):
        sys.stderr.write("autoreg: " + fmt % a + "\n")


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 47830
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
