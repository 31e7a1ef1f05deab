#!/usr/bin/env bash
# Builds and runs the example: the stand-in host drives the bridge.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build example/example.csproj -nologo -v q -c Release -o build/example >/dev/null
gcc -shared -fPIC -o build/example/libKERNEL32.so stubs/kernel32.c
gcc -shared -fPIC -o build/example/libdyalogapl.so stubs/dyalogapl.c -l:libbidgcc000.a
mono build/example/example.exe
