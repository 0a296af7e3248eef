#!/usr/bin/env bash
# Builds every project, starts the SQL Server stand-in on loopback and runs the tests under Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build VeldaTor.sln -c Release
data=$(mktemp -d)
dotnet stubs/SqlServerStandIn/bin/Release/net10.0/SqlServerStandIn.dll 14330 "$data" > "$data/server.log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null; rm -rf "$data"' EXIT
for i in $(seq 100); do grep -q listening "$data/server.log" && break; sleep 0.1; done
set +e
xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test tests/VeldaTor.Tests/VeldaTor.Tests.csproj -c Release --no-build 2>&1 | tee "$data/test.log"
status=${PIPESTATUS[0]}
set -e
# The plain closing line: N passed, N failed.
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\).*/\2 passed, \1 failed/p' "$data/test.log" | tail -1
exit $status
