#!/bin/bash
# Starts NetworkCheck on this machine with the stand-ins of stubs/: builds if needed, starts the
# portal stand-in (stubs/portal/portal.py) as the program's HTTP proxy and stops it when the program
# exits, puts the Windows command and browser stand-ins (stubs/windows, stubs/browser) first on PATH
# and runs the program on $DISPLAY with the arguments given (for example: stubs/start.sh startup).
# Without a display: xvfb-run -a stubs/start.sh   or   Xvfb :99 & DISPLAY=:99 stubs/start.sh
# The program and the portal run in the network namespace "networkcheck" (made here, as root), whose
# default route leads only to a second namespace of ours, "networkcheck-gw": the program sees a
# connection, but its pings and lookups to the outside fail and nothing leaves this machine.
# Taking the link down drops the connection: ip -n networkcheck link set nc0 down (to restore: up, then
# ip -n networkcheck route add default via 198.18.0.1, as the default route goes with the link).
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
exe=bin/Debug/net48/NetworkCheck.exe
port=${PORTAL_PORT:-8899}

if [ -z "$DISPLAY" ]; then
    echo "start.sh: no DISPLAY; use xvfb-run -a stubs/start.sh" >&2
    exit 1
fi

if [ ! -f "$exe" ] || [ -n "$(find NetworkCheck.csproj src stubs -newer "$exe" -type f ! -path 'stubs/portal/*' ! -path 'stubs/windows/*' ! -path 'stubs/browser/*' ! -name start.sh | head -1)" ]; then
    dotnet build NetworkCheck.csproj
fi

ns=networkcheck
if [ -z "$NC_IN_NETNS" ]; then
    if ! ip netns list | grep -qw "^$ns"; then
        ip netns add $ns
        ip netns add $ns-gw
        ip link add nc0 type veth peer name nc1
        ip link set nc0 netns $ns
        ip link set nc1 netns $ns-gw
        ip -n $ns link set lo up
        ip -n $ns addr add 198.18.0.2/24 dev nc0
        ip -n $ns link set nc0 up
        ip -n $ns-gw addr add 198.18.0.1/24 dev nc1
        ip -n $ns-gw link set nc1 up
        ip -n $ns route add default via 198.18.0.1
        # As Windows keeps 255.255.255.255 on loopback: with the link down, broadcasts go to lo instead of failing.
        ip -n $ns rule add priority 40000 lookup 100
        ip -n $ns route add 255.255.255.255/32 dev lo table 100
        mkdir -p /etc/netns/$ns
        echo "nameserver 127.0.0.1" > /etc/netns/$ns/resolv.conf
    fi
    exec ip netns exec $ns env NC_IN_NETNS=1 "$0" "$@"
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
export PATH="$root/stubs/windows:$root/stubs/browser:$PATH"
export MONO_IOMAP=all
export FONTCONFIG_FILE="$root/stubs/fonts.conf"
# Mono keeps the Windows registry in files: the system name and build the program reads (NetTestHelper.SystemInfo)
# are written there from this machine's.
registry="$root/bin/Debug/net48/registry"
mkdir -p "$registry/LocalMachine/software/microsoft/windows nt/currentversion"
. /etc/os-release
printf '<values>\n<value name="ProductName"\ntype="string">%s</value>\n<value name="CurrentBuildNumber"\ntype="string">%s</value>\n</values>\n' \
    "$PRETTY_NAME" "$(uname -r)" > "$registry/LocalMachine/software/microsoft/windows nt/currentversion/values.xml"
export MONO_REGISTRY_PATH="$registry"
mono "$exe" "$@"
