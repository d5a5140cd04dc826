#!/usr/bin/env bash
# Starts the UI on http://localhost:5000 with what it needs: MariaDB, the API on
# http://localhost:6500 (unless it runs already) and a local mail server on localhost:25
# (Debian's python3-aiosmtpd) that receives the mails of the Identity pages and prints them.
# Stops the API and the mail server it started when the UI stops.
# Extra arguments go to the UI, e.g. --Database:Name=other
set -e
root="$(cd "$(dirname "$0")/.." && pwd)"
logs="${TMPDIR:-/tmp}"
if ! dpkg -s fonts-noto-core python3-aiosmtpd >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y fonts-noto-core python3-aiosmtpd
fi
"$root/scripts/start-db.sh"
dotnet build "$root/005_ChemSelectUI/ChemSelectUI.csproj"

pids=""
trap 'kill $pids 2>/dev/null' EXIT
if ! (exec 3<>/dev/tcp/127.0.0.1/6500) 2>/dev/null; then
    "$root/scripts/start-api.sh" > "$logs/chemselect-api.log" 2>&1 &
    pids="$pids $!"
    echo "API starting, log in $logs/chemselect-api.log"
fi
if ! (exec 3<>/dev/tcp/127.0.0.1/25) 2>/dev/null; then
    /usr/bin/python3 -u -m aiosmtpd -n -l 127.0.0.1:25 > "$logs/chemselect-mail.log" 2>&1 &
    pids="$pids $!"
    echo "Mail server started, mails in $logs/chemselect-mail.log"
fi

cd "$root/005_ChemSelectUI/src"
dotnet ../bin/Debug/net10.0/ChemSelectUI.dll "$@"
