#!/usr/bin/env bash
# Starts Retro under Mono, building it first if it has not been built.
here=$(cd "$(dirname "$0")" && pwd)
bin="$here/org.dorrolio.Retro/bin/Debug/net48"
[ -f "$bin/Retro.exe" ] || dotnet build "$here/Retro.slnx" || exit 1
# The code joins paths with backslashes, and the action log goes to ~/Desktop.
export MONO_IOMAP=all
mkdir -p "$HOME/Desktop"
# The serializer runs src2srcml.exe from the program's exes folder, which Mono finds through PATH.
export PATH="$bin/exes:$PATH"
exec mono "$bin/Retro.exe" "$@"
