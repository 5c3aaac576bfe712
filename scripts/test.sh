#!/usr/bin/env bash
# Builds the back end, starts it on a fresh database, runs the tests in tests/ against it over HTTP, stops it,
# and exits with the tests' status.
set -uo pipefail
here=$(cd "$(dirname "$0")" && pwd)
bash "$here/install.sh" || exit 1
bash "$here/stop.sh"
if bash "$here/start.sh" fresh; then
  dotnet test "$here/../tests" -nologo
  status=$?
else
  status=1
fi
bash "$here/stop.sh"
exit $status
