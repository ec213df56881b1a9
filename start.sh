#!/usr/bin/env bash
# Builds the program when needed and starts it with Mono; under Xvfb when there is no display.
set -euo pipefail
cd "$(dirname "$0")"
bash install-deps.sh
dotnet build src/belmeTec.csproj -nologo -v q
cd src/bin/Debug/net48
if [ -n "${DISPLAY:-}" ]; then
    exec mono belmeTec.exe
fi
exec xvfb-run -a -s "-screen 0 1600x1000x24" mono belmeTec.exe
