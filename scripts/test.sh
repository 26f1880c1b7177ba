#!/bin/bash
# Starts the site on a freshly loaded database, runs the tests over HTTP and stops the site.
set -e
cd "$(dirname "$0")/.."
FRESH=1 bash scripts/start.sh
trap 'bash scripts/stop.sh' EXIT
PGHOST=127.0.0.1 PGUSER=ta PGPASSWORD=ta PGDATABASE=tacompliance dotnet test tests/tests.csproj
