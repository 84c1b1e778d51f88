#!/usr/bin/env bash
# Builds the module, the stand-ins and the tests, then runs the tests under Xvfb with the reader
# stand-in's pty library preloaded. Extra arguments go to the xunit console runner.
set -eu
cd "$(dirname "$0")/.."
dotnet build tests/Modulo_ControlRondas.Tests.csproj -nologo -v q -clp:ErrorsOnly
paquetes="${NUGET_PACKAGES:-$HOME/.nuget/packages}"
cd tests/bin/Debug/net48
LANG=es_ES.UTF-8 xvfb-run -a -s "-screen 0 1280x900x24" \
  env LD_PRELOAD="$PWD/../../../../stubs/LectorGS120U/bin/Debug/net48/libptyshim.so" \
  mono --debug "$paquetes/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" Modulo_ControlRondas.Tests.dll -noshadow -xml resultados.xml "$@"
