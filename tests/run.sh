#!/usr/bin/env bash
# Builds the program and its tests, starts Xvfb (when there is no display), the AD stand-in and the
# SMTP server, and runs the tests under mono with xunit's console runner.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/FreeADAccountManager.Tests/FreeADAccountManager.Tests.csproj -v q -nologo
if [ -z "${DISPLAY:-}" ]; then
  rm -f /tmp/freead-display
  Xvfb -displayfd 3 -screen 0 1280x1024x24 3>/tmp/freead-display >/dev/null 2>&1 &
  for _ in $(seq 100); do [ -s /tmp/freead-display ] && break; sleep 0.1; done
  export DISPLAY=":$(cat /tmp/freead-display)"
fi
bash stubs/start-services.sh
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
set +e
mono "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
  tests/FreeADAccountManager.Tests/bin/Debug/net48/FreeADAccountManager.Tests.dll | tee /tmp/freead-tests.log
status=${PIPESTATUS[0]}
set -e
summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' /tmp/freead-tests.log | tail -1)
read -r total errors failed skipped < <(echo "$summary" | tr -dc '0-9 ' | awk '{print $1, $2, $3, $4}')
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
exit "$status"
