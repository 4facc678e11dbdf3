#!/usr/bin/env bash
# Runs a command beside the reader stand-in: builds stubs/modemlines.so and stubs/ReaderStub, starts
# one stand-in at $READER_PORT and one in auto read at $READER_AUTO_PORT, runs the command with the
# library preloaded, and stops both stand-ins however the command ends.
set -e
cd "$(dirname "$0")/.."
gcc -shared -fPIC -o stubs/modemlines.so stubs/modemlines.c -ldl
dotnet build stubs/ReaderStub -o stubs/bin -nologo -v q
ports=$(mktemp -d)
export READER_PORT=$ports/reader READER_AUTO_PORT=$ports/reader-auto
tags="E0040100A1B2C3D4:42 E2003412DC03011234567890:17 E2003412DC03019876543210:9"
dotnet stubs/bin/ReaderStub.dll "$READER_PORT" --fw 5.8.30 --temp 31.5 $tags &
stub=$!
dotnet stubs/bin/ReaderStub.dll "$READER_AUTO_PORT" --auto $tags &
trap 'kill $stub $! 2>/dev/null; rm -rf "$ports"' EXIT
for _ in $(seq 150); do [ -e "$READER_PORT" ] && [ -e "$READER_AUTO_PORT" ] && break; sleep 0.2; done
echo "Reader stand-in: type $READER_PORT into the port box (auto read: $READER_AUTO_PORT)"
LD_PRELOAD=$PWD/stubs/modemlines.so "$@"
