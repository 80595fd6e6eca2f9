#!/usr/bin/env bash
# Starts BakTracker here: builds it, starts the SQL Server stand-in on localhost (port 1433) (login sa,
# password $SQL_PASSWORD, default BakTracker-1; databases in $SQL_DATA), puts the schtasks and
# xdg-open stand-ins on PATH, and runs the programme under Mono (on Xvfb :99 when there is no display).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -v q -nologo src/BakTracker.csproj
dotnet build -v q -nologo stubs/SqlServer/SqlServer.csproj

SQL_DATA="${SQL_DATA:-${XDG_DATA_HOME:-$HOME/.local/share}/BakTracker-SqlServer}"
mkdir -p "$SQL_DATA"
ls "$SQL_DATA"/*.mdf >/dev/null 2>&1 || echo "Sample database" > "$SQL_DATA/Sample.mdf"
mono stubs/SqlServer/bin/Debug/net48/SqlServer.exe 1433 sa "${SQL_PASSWORD:-BakTracker-1}" "$SQL_DATA" &
sql_pid=$!
trap 'kill $sql_pid 2>/dev/null || true' EXIT

if [ -z "${DISPLAY:-}" ]; then
    Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &
    xvfb_pid=$!
    trap 'kill $sql_pid $xvfb_pid 2>/dev/null || true' EXIT
    export DISPLAY=:99
    sleep 1
fi

export PATH="$PWD/stubs/schtasks:$PWD/stubs/xdg-open:$PATH" MONO_IOMAP=all
mono src/bin/Debug/net48/BakTracker.exe "$@"
