#!/usr/bin/env bash
# Builds the example, starts the database (db/start.sh), loads sample-data.sql and runs the
# example under Mono: it prints the crop part and the 7/12 tables of the sample survey.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
bash "$root/db/start.sh"
psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -p 55432 -U postgres -d ror_link -f "$root/example/sample-data.sql"
dotnet build "$root/example/Example.csproj" -nologo -v q "-clp:ErrorsOnly;NoSummary" -o "$root/example/bin/run"
mono "$root/example/bin/run/Example.exe"
