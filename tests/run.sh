#!/bin/bash
# Builds everything and runs all tests under Mono, inside Xvfb (some tests open windows), with
# the pseudo-terminal shim preloaded for the bench tests. No separate test domain: Mono's
# unloading of one can fail in finalizers after the tests have passed.
set -e
cd "$(dirname "$0")/.."
dotnet build ZentaNia.slnx -v q -nologo
export MONO_IOMAP=all
LD_PRELOAD=$PWD/stubs/ptyshim/libptyshim.so xvfb-run -a -s "-screen 0 1400x900x24" mono tests/bin/Debug/net48/xunit.console.exe tests/bin/Debug/net48/Tests.dll -noshadow -noappdomain "$@"
