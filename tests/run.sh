#!/bin/bash
# Builds everything and runs all tests under Mono, inside Xvfb (some tests open windows).
set -e
cd "$(dirname "$0")/.."
dotnet build ZentaNia.slnx -v q -nologo
export MONO_IOMAP=all
LD_PRELOAD=$PWD/stubs/ptyshim/libptyshim.so xvfb-run -a -s "-screen 0 1400x900x24" mono tests/bin/Debug/net48/xunit.console.exe tests/bin/Debug/net48/Tests.dll -noshadow "$@"
