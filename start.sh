#!/usr/bin/env bash
# Builds and starts the program with the OCR stand-in; under Xvfb where there is no display.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build src/WindowsFormsApplication1.csproj -nologo -v q
source stubs/ocr-server/env.sh
if [ -n "$DISPLAY" ]; then exec mono src/bin/Debug/net48/WindowsFormsApplication1.exe
else exec xvfb-run -a -s "-screen 0 1280x1024x24" mono src/bin/Debug/net48/WindowsFormsApplication1.exe; fi
