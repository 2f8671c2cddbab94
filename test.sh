#!/usr/bin/env bash
# Builds both programs and the tests, starts Firebird (the tests create their own database), then runs every test with xunit.console under Mono (and Xvfb for the forms).
set -eu
cd "$(dirname "$0")"
dotnet build TALVAVEL1.sln -c Release -nologo -v q -clp:ErrorsOnly
002_JalvaTorTALVAVEL1certificate/firebird-setup.sh
# The runner runs from the tests' output folder: the program reads Templates\ and Data\ beside the running exe.
out=tests/bin/Release/net48
cp "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/* "$out/"
export MONO_IOMAP=all
# A run that hangs prints every thread's stack (SIGQUIT) and is ended, so CI reports it instead of waiting.
xvfb-run -a -s "-screen 0 1280x1024x24" timeout -k 20 -s QUIT 600 mono "$out/xunit.console.exe" "$out/TALVAVEL1.Tests.exe" -parallel none "$@"
