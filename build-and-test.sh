#!/usr/bin/env bash
# Installs what is missing from Debian's packages, builds the solution and runs every test project in it
# under Mono, on one Xvfb display for the whole run when there is no display.
# Prints "N passed, N failed" last; exits non-zero when a build or a test fails.
set -u
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v soffice >/dev/null; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq \
    mono-complete xvfb xauth libreoffice-writer libreoffice-calc libreoffice-impress >/dev/null || exit 1
fi
[ -n "${DISPLAY:-}" ] || exec xvfb-run -a bash "$PWD/$(basename "$0")"
dotnet build EnterpriseApplications.slnx -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
passed=0; failed=0
for project in $(dotnet sln EnterpriseApplications.slnx list | grep -E '^tests/.*\.csproj$'); do
  name=$(basename "$project" .csproj)
  out=$(mono "$runner" "$(dirname "$project")/bin/Debug/net48/$name.dll" 2>&1)
  echo "$out"
  summary=$(echo "$out" | grep -E "^ +$name +Total:" | tail -1)
  if [ -z "$summary" ]; then failed=$((failed + 1)); continue; fi
  read -r total errors fail skipped <<<"$(echo "$summary" | sed -E 's/.*Total: ([0-9]+), Errors: ([0-9]+), Failed: ([0-9]+), Skipped: ([0-9]+).*/\1 \2 \3 \4/')"
  passed=$((passed + total - errors - fail - skipped)); failed=$((failed + errors + fail))
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
