#!/usr/bin/env bash
# Builds the program and its tests, then runs every test under Xvfb.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj -nologo -v q
xvfb-run -a -s "-screen 0 1280x1024x24" mono tests/bin/Debug/net48/Tests.exe
