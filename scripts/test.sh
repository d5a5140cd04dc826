#!/usr/bin/env bash
# Builds everything, starts MariaDB and the API on a fresh database, runs 002_APITester's flow
# and every test project, stops what it started and prints "N passed, M failed".
set -u
root="$(cd "$(dirname "$0")/.." && pwd)"
cd "$root"
passed=0
failed=0
db_was_running=0
mariadb-admin ping >/dev/null 2>&1 && db_was_running=1

dotnet build ChemSelect.sln || { echo "0 passed, 1 failed"; exit 1; }
scripts/start-db.sh
mariadb -e "DROP DATABASE IF EXISTS chemselect_test; CREATE DATABASE chemselect_test;"

mkdir -p TestResults
(cd 003_ChemSelectApi/src && exec dotnet ../bin/Debug/net10.0/ChemSelectAPI.dll --Database:Name=chemselect_test) > TestResults/api.log 2>&1 &
api_pid=$!

cleanup() {
    kill "$api_pid" 2>/dev/null && wait "$api_pid" 2>/dev/null
    [ "$db_was_running" = 1 ] || service mariadb stop >/dev/null
}
trap cleanup EXIT

if dotnet 002_APITester/bin/Debug/net10.0/APITester.dll; then passed=$((passed + 1)); else failed=$((failed + 1)); fi

for project in 001_APITest/APITest.csproj; do
    out=$(dotnet test "$project" --no-build 2>&1)
    echo "$out"
    p=$(echo "$out" | grep -oE 'Passed: +[0-9]+' | awk '{ s += $2 } END { print s }')
    f=$(echo "$out" | grep -oE 'Failed: +[0-9]+' | awk '{ s += $2 } END { print s }')
    if [ -z "$p$f" ]; then f=1; fi
    passed=$((passed + ${p:-0}))
    failed=$((failed + ${f:-0}))
done

echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
