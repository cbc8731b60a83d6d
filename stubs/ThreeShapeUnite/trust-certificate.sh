#!/usr/bin/env bash
# Makes the key and certificate of the 3Shape Unite stand-in (dental_desktop.py, for connector 075) once, and has
# this machine trust the certificate as the connector checks it: the machine's CA store and Mono's (cert-sync).
# Run as root; safe to run again.
set -euo pipefail
pem="${THREESHAPE_CERT:-/etc/ssl/threeshape-standin/standin.pem}"
command -v update-ca-certificates >/dev/null && command -v cert-sync >/dev/null && command -v openssl >/dev/null ||
  { apt-get update && apt-get install -y --no-install-recommends ca-certificates ca-certificates-mono openssl; }
if [ ! -s "$pem" ]; then
  mkdir -p "$(dirname "$pem")"
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost \
    -addext "subjectAltName=DNS:localhost,IP:127.0.0.1" -keyout "$pem" -out "$pem" 2>/dev/null
fi
openssl x509 -in "$pem" -out /usr/local/share/ca-certificates/threeshape-standin.crt
update-ca-certificates >/dev/null
cert-sync --quiet /etc/ssl/certs/ca-certificates.crt
