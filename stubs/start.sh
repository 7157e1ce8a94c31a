#!/bin/sh
# Starts updater on this machine with its stand-ins: builds it and the stand-in hotfix package, writes the
# host state into Mono's registry (host.sh), starts the stand-in server (server.py) as the HTTP proxy, puts
# the stand-in explorer.exe and iexplore.exe on PATH and runs updater.exe under Mono, under Xvfb when
# there is no display.
set -e
cd "$(dirname "$0")/.."
dotnet build src >/dev/null
dotnet build stubs/HotfixPackage >/dev/null
stubs/host.sh
port=${UPDATER_PROXY_PORT:-8731}
python3 stubs/server.py "$port" stubs/HotfixPackage/bin/Debug/net48/HotfixPackage.exe src/patch.db &
trap "kill $!" EXIT
export http_proxy="http://127.0.0.1:$port" PATH="$PWD/stubs/windows:$PATH" MONO_IOMAP=all
if [ -n "$DISPLAY" ]; then mono src/bin/Debug/updater.exe; else xvfb-run -a mono src/bin/Debug/updater.exe; fi
