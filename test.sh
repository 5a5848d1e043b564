#!/usr/bin/env bash
# Builds the solution and runs the xunit tests under mono and Xvfb; ends with one line "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")"
dotnet build SportsDriveRecorder.sln -nologo -v q
out=$(mktemp)
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
set +e
MONO_IOMAP=all xvfb-run -a mono "$runner" tests/SportsDriveRecorder.Tests/bin/Debug/net48/SportsDriveRecorder.Tests.dll -parallel none -noshadow -appdomains denied "$@" | tee "$out"
rc=${PIPESTATUS[0]}
set -e
total=$(grep -oE 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' "$out" | tail -1)
[ -n "$total" ] || { echo "0 passed, 1 failed"; exit 1; }
read -r t e f s <<<"$(echo "$total" | grep -oE '[0-9]+' | tr '\n' ' ')"
echo "$((t - f - s)) passed, $((f + e)) failed"
exit "$rc"
