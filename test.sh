#!/usr/bin/env bash
# Installs what a new Debian machine lacks, builds the bridge, the stand-ins and
# the tests from source, and runs every test under Mono.
set -euo pipefail
cd "$(dirname "$0")"
need=()
command -v mcs >/dev/null || need+=(mono-devel)
[ -e /usr/lib/mono/4.5/System.Windows.Forms.dll ] || need+=(libmono-system-windows-forms4.0-cil)
command -v xvfb-run >/dev/null || need+=(xvfb)
command -v xauth >/dev/null || need+=(xauth)
command -v gcc >/dev/null || need+=(gcc)
ls /usr/lib/*/libbidgcc000.a >/dev/null 2>&1 || need+=(libintelrdfpmath-dev)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi
dotnet build tests/BridgeTests.csproj -nologo -v q -c Release -o build
gcc -shared -fPIC -o build/libKERNEL32.so stubs/kernel32.c
gcc -shared -fPIC -o build/libdyalogapl.so stubs/dyalogapl.c -l:libbidgcc000.a
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
# one interpreter per process: the tests run one at a time
xvfb-run -a mono "$runner" build/BridgeTests.dll -noshadow -noappdomain -parallel none | tee build/tests.log
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/echo "$((\1-\3-\4)) passed, $((\2+\3)) failed, \4 skipped"/p' build/tests.log | sh
