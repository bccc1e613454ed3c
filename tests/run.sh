#!/usr/bin/env bash
# Builds everything, then runs the xunit tests under Mono with a registry, home and temp folder of
# their own; under an Xvfb of its own where there is no display. That Xvfb does not reset when a
# client leaves (a test's first window would meet the reset), and the tests run in the runner's own
# AppDomain: Mono's unload of a test AppDomain can hang in its timer thread.
set -e
[ -n "$DISPLAY" ] || exec xvfb-run -a -s "-screen 0 1280x1024x24 -noreset" bash "$0" "$@"
cd "$(dirname "$0")/.."
dotnet build
runner=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
MONO_REGISTRY_PATH=$tmp/registry HOME=$tmp TMPDIR=$tmp MONO_IOMAP=all timeout 1200 mono "$runner" tests/bin/Debug/net48/Tests.dll -noappdomain "$@"
