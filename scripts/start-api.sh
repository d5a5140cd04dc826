#!/usr/bin/env bash
# Starts MariaDB and the API on http://localhost:6500 (Swagger at /swagger).
# Extra arguments go to the API, e.g. --Database:Name=other
set -e
root="$(cd "$(dirname "$0")/.." && pwd)"
"$root/scripts/start-db.sh"
dotnet build "$root/003_ChemSelectApi/ChemSelectApi.csproj"
cd "$root/003_ChemSelectApi/src"
exec dotnet ../bin/Debug/net10.0/ChemSelectAPI.dll "$@"
