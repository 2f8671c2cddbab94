#!/usr/bin/env bash
# Starts TALVAVEL1 under Mono: builds it when needed, starts Firebird and creates the database (firebird-setup.sh),
# puts the SAMPLE registration file (stubs/registration/i.cod, an expired key) into Data/ when there is none, then runs it.
set -eu
cd "$(dirname "$0")"
prog=002_JalvaTorTALVAVEL1certificate
exe_dir=$prog/bin/Release/net48
if [ ! -f "$exe_dir/TALVAVEL1.exe" ] || [ -n "$(find $prog stubs \( -name '*.cs' -o -name '*.resx' -o -name '*.csproj' -o -name App.config \) -not -path '*/obj/*' -newer "$exe_dir/TALVAVEL1.exe" -print -quit)" ]; then
  dotnet build TALVAVEL1.sln -c Release -nologo -v q -clp:ErrorsOnly
fi
$prog/firebird-setup.sh "$exe_dir"
mkdir -p "$exe_dir/Data"
[ -f "$exe_dir/Data/i.cod" ] || cp stubs/registration/i.cod "$exe_dir/Data/i.cod"
cd "$exe_dir"
# One copy only: under Mono the program's named mutex does not reach other processes, so a lock file stands in.
exec 9>.running
flock -n 9 || { echo "Приложение уже запущено."; exit 1; }
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then
  exec mono TALVAVEL1.exe
else
  exec xvfb-run -a -s "-screen 0 1280x1024x24" mono TALVAVEL1.exe
fi
