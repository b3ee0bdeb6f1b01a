#!/bin/bash
# Starts the program the way a user does: builds it if needed, starts the update-server stand-in
# (http_proxy points the version check at it) and runs ZentaNiaTest.exe under Mono, inside Xvfb
# when there is no display. Options go to the update server (e.g. --app-ver-code 5).
set -e
cd "$(dirname "$0")"
dotnet build ZentaNia.slnx -v q -nologo >&2
export MONO_IOMAP=all
proxy=$(stubs/update-server/start.sh "$@" 2>/tmp/update-server.start)
export "$proxy"
server=$(sed -n 's/^update-server pid \([0-9]*\).*/\1/p' /tmp/update-server.start)
trap 'kill $server 2>/dev/null' EXIT
cd src/ZentaNia/bin/Debug/net48
if [ -n "$DISPLAY" ]; then
    mono ZentaNiaTest.exe
else
    xvfb-run -a -s "-screen 0 1400x900x24" mono ZentaNiaTest.exe
fi
