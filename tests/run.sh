#!/usr/bin/env bash
# Builds the library and its tests, starts the database (db/start.sh), runs the tests with xunit's
# console runner under Mono, and ends with the line "N passed, N failed"; exits non-zero when a
# test failed or nothing ran.
set -uo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
out=$root/tests/bin/run
bash "$root/db/start.sh" || exit 1
dotnet build "$root/tests/ClassLibrary1.Tests.csproj" -nologo -v q "-clp:ErrorsOnly;NoSummary" -o "$out" || exit 1
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" "$out/ClassLibrary1.Tests.dll" -xml "$out/results.xml"
count() { grep -o '<assembly [^>]*' "$out/results.xml" | grep -o " $1=\"[0-9]*\"" | grep -o '[0-9]*' || echo 0; }
passed=$(count passed)
failed=$(($(count failed) + $(count errors)))
echo "$passed passed, $failed failed"
[ "$failed" = 0 ] && [ "$passed" -gt 0 ]
