#!/bin/sh
# Runs the program against the bench stand-in (stubs/Bench, stand-in for the instruments).
# Needs root (links under /dev), socat, mono, dotnet and Xvfb.
#
# Usage: stubs/Bench/run.sh [bench options]
#   e.g. stubs/Bench/run.sh --count 2 --fault 2:0.5
#        stubs/Bench/run.sh --ctrl-model 5 --meter-model 3 --count 4
# Bench options: --ctrl-model 0..6, --meter-model 0..7, --count N, --fault CH:MA (see
# stubs/Bench/Program.cs). BENCH_TTY=N moves the ports to /dev/ttyUSB<N>..<N+3> (default 20).
#
# Makes four socat pseudo-terminal pairs: /dev/ttyUSB<N>.. for the program, /tmp/bench.<pid>/*
# for the bench; builds; starts the bench (log in /tmp/bench.<pid>.log) and the program (start.sh)
# with the ptyshim; stops the bench and socat and removes the links when the program ends.
set -e
root=$(cd "$(dirname "$0")/../.." && pwd)
bench="$root/stubs/Bench/bin/Debug/net48/Bench.exe"
shim="$root/stubs/ptyshim/libptyshim.so"
n=${BENCH_TTY:-20}
dir=/tmp/bench.$$
log=/tmp/bench.$$.log
pids=""

cleanup()
{
    for p in $pids; do
        kill "$p" 2>/dev/null || true
    done
    rm -rf "$dir"
}
trap cleanup EXIT
trap 'exit 1' INT TERM HUP

# The bench (its build makes the shim) is needed first; start.sh builds the rest.
dotnet build "$root/stubs/Bench/Bench.csproj" -nologo -v q

mkdir -p "$dir"
i=$n
for name in ctrl meter box hart; do
    if [ -e "/dev/ttyUSB$i" ] || [ -L "/dev/ttyUSB$i" ]; then
        echo "/dev/ttyUSB$i exists already (another run?); set BENCH_TTY to other numbers" >&2
        exit 1
    fi
    socat pty,rawer,echo=0,link="/dev/ttyUSB$i" pty,rawer,echo=0,link="$dir/$name" &
    pids="$pids $!"
    i=$((i + 1))
done
for name in ctrl meter box hart; do
    k=0
    while [ ! -e "$dir/$name" ] && [ $k -lt 50 ]; do
        sleep 0.1
        k=$((k + 1))
    done
done

mono "$bench" --ctrl "$dir/ctrl" --meter "$dir/meter" --box "$dir/box" --hart "$dir/hart" "$@" >"$log" 2>&1 &
pids="$pids $!"
k=0
while ! grep -q "bench ready" "$log" 2>/dev/null; do
    if [ $k -ge 100 ]; then
        cat "$log" >&2
        exit 1
    fi
    sleep 0.1
    k=$((k + 1))
done
cat "$log"

echo "In the Device pane (设备配置) choose:"
echo "  pressure controller: /dev/ttyUSB$n"
echo "  multimeter:          /dev/ttyUSB$((n + 1))"
echo "  channel box (CC08C): /dev/ttyUSB$((n + 2))"
echo "  HART:                /dev/ttyUSB$((n + 3))"
echo "  and the controller and multimeter models named on the bench ready line above."
echo "Bench log: $log"

LD_PRELOAD="$shim" "$root/start.sh" || true
