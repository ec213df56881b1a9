#!/usr/bin/env bash
# Installs what is missing, builds the program and the tests, starts the chain stand-in on
# 127.0.0.1:18645 and runs every test under Xvfb. The tests keep their settings in a fresh
# folder, never in the user's own.
set -euo pipefail
cd "$(dirname "$0")"
bash install-deps.sh
dotnet build tests/belmeTec.Tests/belmeTec.Tests.csproj -nologo -v q
python3 stubs/chain_standin.py 18645 &
standin=$!
trap 'kill $standin 2>/dev/null || true' EXIT
for _ in $(seq 1 50); do
    python3 -c "import socket; socket.create_connection(('127.0.0.1', 18645), 1)" 2>/dev/null && break
    sleep 0.2
done
export XDG_CONFIG_HOME
XDG_CONFIG_HOME=$(mktemp -d)
xvfb-run -a mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe \
    tests/belmeTec.Tests/bin/Debug/net48/belmeTec.Tests.dll
