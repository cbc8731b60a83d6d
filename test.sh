#!/usr/bin/env bash
# Builds the whole suite (Enterprise.sln, the native stand-ins) and runs every test under Mono and Xvfb,
# one test assembly per runner process, then prints the totals.
set -uo pipefail
cd "$(dirname "$0")"
dotnet build Enterprise.sln -nologo -v:q || exit 1
if [ -f stubs/native/build.sh ]; then bash stubs/native/build.sh || exit 1; fi
cd bin
export MONO_IOMAP=all
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
passed=0; failed=0
for t in *.Tests.dll; do
  out="$(xvfb-run -a mono "$runner" "$t" -parallel none -noshadow 2>&1)"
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
