#!/usr/bin/env bash
# Builds the whole suite (Enterprise.sln, the native stand-ins) and runs every test under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Enterprise.sln -nologo -v:q
if [ -f stubs/native/build.sh ]; then bash stubs/native/build.sh; fi
cd bin
export MONO_IOMAP=all
xvfb-run -a mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" *.Tests.dll -parallel none -noshadow
