#!/usr/bin/env bash
# Builds everything, then runs each test class in its own process: each starts the app as the start
# does, so no job's test finds the app in the state that another class left it in. A class that
# fails is run once more, alone, and named; its second run counts. A test that runs 10 minutes is
# taken as hung: its process is stopped and the class fails.
set -uo pipefail
cd "$(dirname "$0")/.."
# The app reads the machine's region from its locale (the kWh assistant's currency); the C locale
# has none.
case "${LANG:-C}" in C|C.*|POSIX) export LANG=en_US.UTF-8;; esac
dotnet build Program.sln || exit 1
out=$(mktemp -d)
classes=$(grep -h "^    public class .*Tests$" tests/Program.Tests/*.cs | awk '{print $3}')
run() { dotnet test tests/Program.Tests --no-build --blame-hang-timeout 10m --blame-hang-dump-type none --results-directory "$out" --filter "FullyQualifiedName~Program.Tests.$1." > "$out/$1.log" 2>&1; }
export -f run; export out
printf '%s\n' $classes | xargs -P "${TEST_PROCESSES:-2}" -I{} bash -c 'run {}'
passed=0; failed=0; skipped=0
for class in $classes; do
    if ! grep -qE "^(Passed|Skipped)!" "$out/$class.log"; then
        echo "== $class failed; run again:"; grep -E "^\s+Failed |Error Message" -A2 "$out/$class.log"
        run "$class"
    fi
    line=$(grep -E "^(Passed|Failed|Skipped)!" "$out/$class.log")
    if [ -z "$line" ]; then
        echo "== $class: no result"; tail -30 "$out/$class.log"; failed=$((failed + 1)); continue
    fi
    n() { echo "$line" | grep -oE "$1: +[0-9]+" | grep -oE "[0-9]+"; }
    passed=$((passed + $(n Passed))); failed=$((failed + $(n Failed))); skipped=$((skipped + $(n Skipped)))
    case "$line" in Failed*) echo "== $class"; grep -E "^\s+Failed |Error Message" -A3 "$out/$class.log";; esac
done
echo "$passed passed, $failed failed, $skipped skipped"
[ "$failed" -eq 0 ]
