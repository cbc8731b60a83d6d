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
passed=0; failed=0; failing=""
for t in *.Tests.dll; do
  # iCATClient checks its files with FileInfo.Exists, which MONO_IOMAP does not map while it maps the
  # opening: it runs with its backslash names as they are (see the README).
  if [ "$t" = iCATClient.Tests.dll ]; then iomap=; else iomap=all; fi
  # A runner that hangs is stopped after 25 minutes (the Chart's tests, the longest, take about 3) and counts as failed (no summary). Mono may also hang
  # unloading the tests' AppDomain after the last test (its timer scheduler faults on the unloaded domain's
  # timers): a minute after the runner reports the assembly finished, it is stopped, and the tests are
  # counted from its per-test lines.
  log="$(mktemp)"
  MONO_IOMAP=$iomap mono "$runner" "$t" -parallel none -noshadow -verbose >"$log" 2>&1 & pid=$!
  waited=0; finished=0
  while kill -0 $pid 2>/dev/null; do
    sleep 0.2; waited=$((waited + 1))   # fifths of a second
    if [ $finished -eq 0 ] && grep -qE "^  Finished: +${t%.dll}\$" "$log"; then finished=$waited; fi
    if [ $waited -ge 7500 ] || { [ $finished -gt 0 ] && [ $((waited - finished)) -ge 300 ]; }; then kill -9 $pid; break; fi
  done
  wait $pid 2>/dev/null
  # Mono may instead end the runner there (a window's finalizer faulting as the domain unloads), between two looks at its log.
  if [ $finished -eq 0 ] && grep -qE "^  Finished: +${t%.dll}\$" "$log"; then finished=1; fi
  out="$(grep -vE '\[(STARTING|FINISHED)\]' "$log")"
  echo "$out"
  line="$(echo "$out" | grep -E "^ +${t%.dll} +Total:" | tail -1)"
  if [ -z "$line" ] && [ $finished -gt 0 ]; then
    total="$(grep -c '\[FINISHED\]' "$log")"; bad="$(grep -c '\[FAIL\]' "$log")"; skipped="$(grep -c '\[SKIP\]' "$log")"
    echo "$t: the runner hung or ended after its last test (AppDomain unload); counted $total tests, $bad failed"
    [ "$bad" -gt 0 ] && failing="$failing ${t%.dll}"
    rm -f "$log"; passed=$((passed + total - bad - skipped)); failed=$((failed + bad)); continue
  fi
  rm -f "$log"
  if [ -z "$line" ]; then echo "$t: the runner ended without a summary"; failed=$((failed + 1)); failing="$failing ${t%.dll}"; continue; fi
  total="$(echo "$line" | sed -E 's/.*Total: *([0-9]+).*/\1/')"
  bad="$(echo "$line" | sed -E 's/.*Errors: *([0-9]+), Failed: *([0-9]+).*/\1 \2/' | awk '{print $1 + $2}')"
  skipped="$(echo "$line" | sed -E 's/.*Skipped: *([0-9]+).*/\1/')"
  passed=$((passed + total - bad - skipped)); failed=$((failed + bad))
  [ "$bad" -gt 0 ] && failing="$failing ${t%.dll}"
done
# The failing assemblies are named last, where a shortened log still shows them.
[ -n "$failing" ] && echo "failed in:$failing"
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
