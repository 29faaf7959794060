#!/usr/bin/env bash
# Builds DMGReader.dll, DMGViewer.exe and the tests, runs every test under Mono and Xvfb,
# and prints the closing line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
# ARTIFACTS=/some/dir builds into a folder of its own (for parallel work on one checkout).
out=bin/Release/net48
if [ -n "${ARTIFACTS:-}" ]; then build_args=(--artifacts-path "$ARTIFACTS"); out="$ARTIFACTS/bin/Tests/release"; else build_args=(); fi
dotnet build Tests.csproj -c Release -nologo -v quiet -clp:ErrorsOnly "${build_args[@]}" || { echo "build failed"; exit 1; }
log=$(mktemp)
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" "$out/Tests.dll" -noshadow -parallel none "$@" | tee "$log"
rc=${PIPESTATUS[0]}
totals=$(grep -E "^=== TEST EXECUTION SUMMARY ===" -A3 "$log" | grep -oE "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+" | tail -1)
total=$(echo "$totals" | sed -E 's/Total: ([0-9]+).*/\1/'); failed=$(echo "$totals" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
errors=$(echo "$totals" | sed -E 's/.*Errors: ([0-9]+).*/\1/'); skipped=$(echo "$totals" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
[ -n "$totals" ] || { echo "0 passed, 0 failed"; exit 1; }
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ] && [ "$errors" -eq 0 ]
