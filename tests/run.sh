#!/usr/bin/env bash
# Builds everything, then runs the xunit tests under Mono with a registry, home and temp folder of
# their own; under an Xvfb of its own where there is no display.
set -e
[ -n "$DISPLAY" ] || exec xvfb-run -a bash "$0" "$@"
cd "$(dirname "$0")/.."
dotnet build
runner=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
MONO_REGISTRY_PATH=$tmp/registry HOME=$tmp TMPDIR=$tmp MONO_IOMAP=all timeout 1200 mono "$runner" tests/bin/Debug/net48/Tests.dll "$@"
