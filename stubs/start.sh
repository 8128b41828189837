#!/bin/bash
# Starts NetworkCheck on this machine with the stand-ins of stubs/: builds if needed, starts the
# portal stand-in (stubs/portal/portal.py) as the program's HTTP proxy and stops it when the program
# exits, puts the Windows command stand-ins (stubs/windows) first on PATH and runs the program on
# $DISPLAY with the arguments given (for example: stubs/start.sh startup).
# Without a display: xvfb-run -a stubs/start.sh   or   Xvfb :99 & DISPLAY=:99 stubs/start.sh
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
exe=bin/Debug/net48/NetworkCheck.exe
port=${PORTAL_PORT:-8899}

if [ -z "$DISPLAY" ]; then
    echo "start.sh: no DISPLAY; use xvfb-run -a stubs/start.sh" >&2
    exit 1
fi

if [ ! -f "$exe" ] || [ -n "$(find NetworkCheck.csproj src stubs -newer "$exe" -type f ! -path 'stubs/portal/*' ! -path 'stubs/windows/*' ! -name start.sh | head -1)" ]; then
    dotnet build NetworkCheck.csproj
fi

python3 stubs/portal/portal.py "$port" &
portal=$!
trap 'kill $portal 2>/dev/null' EXIT
trap 'exit 130' INT TERM
for i in $(seq 50); do
    kill -0 $portal 2>/dev/null || { echo "start.sh: the portal stand-in did not start" >&2; exit 1; }
    python3 -c "import socket; socket.create_connection(('127.0.0.1', $port), 1)" 2>/dev/null && break
    sleep 0.1
done

export http_proxy=http://127.0.0.1:$port/ HTTP_PROXY=http://127.0.0.1:$port/
export no_proxy=localhost,127.0.0.1 NO_PROXY=localhost,127.0.0.1
export PATH="$root/stubs/windows:$PATH"
export MONO_IOMAP=all
mono "$exe" "$@"
