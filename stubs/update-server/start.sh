#!/bin/sh
# Starts the update-server stand-in (stand-in for http://updates.example/) in the background.
# Usage: stubs/update-server/start.sh [--port N] [--app-ver-code N] [--upgrade-ver-code N] ...
# (options go to update-server.exe; without --port a free port is taken).
# Builds first when the server or upgrade.exe is missing. Prints the server's pid and, on the
# last line, the value to export: http_proxy=http://127.0.0.1:PORT
set -e
dir=$(cd "$(dirname "$0")" && pwd)
exe="$dir/bin/Debug/net48/update-server.exe"
if [ ! -f "$exe" ] || [ ! -f "$dir/www/pcTools/upgrade/upgrade.exe" ]; then
    dotnet build "$dir/UpdateServer.csproj" -nologo -v q >&2
fi
log="${UPDATE_SERVER_LOG:-/tmp/update-server.$$.log}"
mono "$exe" "$@" >"$log" 2>&1 &
pid=$!
i=0
while ! grep -q "listening on" "$log" 2>/dev/null; do
    if ! kill -0 "$pid" 2>/dev/null || [ $i -ge 100 ]; then
        cat "$log" >&2
        exit 1
    fi
    sleep 0.1
    i=$((i + 1))
done
port=$(sed -n 's|.*http://127.0.0.1:\([0-9]*\)/.*|\1|p' "$log" | head -n 1)
echo "update-server pid $pid, log $log" >&2
echo "http_proxy=http://127.0.0.1:$port"
