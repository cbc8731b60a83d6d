#!/usr/bin/env bash
# Builds the whole suite (Enterprise.sln, the native stand-ins) and runs every test under Mono and one Xvfb,
# one test assembly per runner process, then prints the totals.
set -uo pipefail
cd "$(dirname "$0")"
dotnet build Enterprise.sln -nologo -v:q || exit 1
if [ -f stubs/native/build.sh ]; then bash stubs/native/build.sh || exit 1; fi
cd bin
export MONO_IOMAP=all
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# One X server (Xvfb) for the whole run, on the first free display number.
n=90; while [ -e "/tmp/.X11-unix/X$n" ] || [ -e "/tmp/.X$n-lock" ]; do n=$((n + 1)); done
Xvfb ":$n" -screen 0 1280x1024x24 -nolisten tcp >/dev/null 2>&1 & xvfb=$!
trap 'kill $xvfb 2>/dev/null' EXIT
for i in $(seq 50); do [ -e "/tmp/.X11-unix/X$n" ] && break; sleep 0.2; done
export DISPLAY=":$n"
passed=0; failed=0
for t in *.Tests.dll; do
  # iCATClient checks its files with FileInfo.Exists, which MONO_IOMAP does not map while it maps the
  # opening: it runs with its backslash names as they are (see the README).
  if [ "$t" = iCATClient.Tests.dll ]; then iomap=; else iomap=all; fi
  # A runner that hangs is stopped after 15 minutes and counts as failed (no summary).
  out="$(MONO_IOMAP=$iomap timeout 900 mono "$runner" "$t" -parallel none -noshadow 2>&1)"
  echo "$out"
  line="$(echo "$out" | grep -E "^ +${t%.dll} +Total:" | tail -1)"
  if [ -z "$line" ]; then echo "$t: the runner ended without a summary"; failed=$((failed + 1)); continue; fi
  total="$(echo "$line" | sed -E 's/.*Total: *([0-9]+).*/\1/')"
  bad="$(echo "$line" | sed -E 's/.*Errors: *([0-9]+), Failed: *([0-9]+).*/\1 \2/' | awk '{print $1 + $2}')"
  skipped="$(echo "$line" | sed -E 's/.*Skipped: *([0-9]+).*/\1/')"
  passed=$((passed + total - bad - skipped)); failed=$((failed + bad))
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
