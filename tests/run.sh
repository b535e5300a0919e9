#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono, on a virtual display when there is none;
# a run that hangs is stopped after 30 minutes.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
dotnet build "$root/Retro.slnx"
bin="$root/tests/Retro.Tests/bin/Debug/net48"
# The runner works from the tests' own folder, so the program's files lie beside it as beside Retro.exe.
cp "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/* "$bin/"
# As in retro.sh: backslash paths, the action log's ~/Desktop, and src2srcml.exe on PATH.
export MONO_IOMAP=all
mkdir -p "$HOME/Desktop"
export PATH="$bin/exes:$PATH"
if [ -z "$DISPLAY" ]; then
  exec xvfb-run -a timeout 1800 mono "$bin/xunit.console.exe" "$bin/Retro.Tests.dll" -parallel none -noappdomain
fi
exec timeout 1800 mono "$bin/xunit.console.exe" "$bin/Retro.Tests.dll" -parallel none -noappdomain
