#!/usr/bin/env bash
# Builds the program and its tests, then runs every test under Xvfb, with the OCR stand-in.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj -nologo -v q
source stubs/ocr-server/env.sh
trap '[ -z "$stub_pid" ] || kill $stub_pid' EXIT
xvfb-run -a -s "-screen 0 1280x1024x24" mono tests/bin/Debug/net48/Tests.exe
