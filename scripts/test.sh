#!/usr/bin/env bash
# Builds everything, starts MariaDB, the API and the UI on fresh databases (and the local mail
# server), runs 002_APITester's flow and every test project, stops what it started and prints
# "N passed, M failed".
set -u
root="$(cd "$(dirname "$0")/.." && pwd)"
cd "$root"
passed=0
failed=0
db_was_running=0
mariadb-admin ping >/dev/null 2>&1 && db_was_running=1

# The UI embeds fonts of fonts-noto-core; python3-aiosmtpd is its mail server
if ! dpkg -s fonts-noto-core python3-aiosmtpd >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y fonts-noto-core python3-aiosmtpd
fi
dotnet build ChemSelect.sln || { echo "0 passed, 1 failed"; exit 1; }
scripts/start-db.sh
mariadb -e "DROP DATABASE IF EXISTS chemselect_test; CREATE DATABASE chemselect_test;
            DROP DATABASE IF EXISTS chemselect_identity_test;"

mkdir -p TestResults
(cd 003_ChemSelectApi/src && exec dotnet ../bin/Debug/net10.0/ChemSelectAPI.dll --Database:Name=chemselect_test) > TestResults/api.log 2>&1 &
api_pid=$!
smtp_pid=
if ! (exec 3<>/dev/tcp/127.0.0.1/25) 2>/dev/null; then
    /usr/bin/python3 -u -m aiosmtpd -n -l 127.0.0.1:25 > TestResults/mail.log 2>&1 &
    smtp_pid=$!
fi
(cd 005_ChemSelectUI/src && exec dotnet ../bin/Debug/net10.0/ChemSelectUI.dll --Database:Name=chemselect_identity_test) > TestResults/ui.log 2>&1 &
ui_pid=$!

cleanup() {
    kill "$api_pid" 2>/dev/null && wait "$api_pid" 2>/dev/null
    kill "$ui_pid" 2>/dev/null && wait "$ui_pid" 2>/dev/null
    [ -z "$smtp_pid" ] || { kill "$smtp_pid" 2>/dev/null && wait "$smtp_pid" 2>/dev/null; }
    [ "$db_was_running" = 1 ] || service mariadb stop >/dev/null
}
trap cleanup EXIT

if dotnet 002_APITester/bin/Debug/net10.0/APITester.dll; then passed=$((passed + 1)); else failed=$((failed + 1)); fi

# Wait up to a minute for the UI
for i in $(seq 60); do (exec 3<>/dev/tcp/127.0.0.1/5000) 2>/dev/null && break; sleep 1; done

for project in 001_APITest/APITest.csproj 006_ChemSelectUITest/ChemSelectUITest.csproj; do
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
