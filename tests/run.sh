#!/usr/bin/env bash
# Builds the program and runs its checks; the last line counts them.
cd "$(dirname "$0")/.." || exit 1
dotnet build -v q || exit 1
passed=0 failed=0
check() { if [[ $2 == $3 ]]; then ((passed++)); else ((failed++)); echo "FAIL $1: $2"; fi; }
out=$(dotnet run --no-build -- /dev/ttyNONE +4915112345678 hi; echo " exit $?")
check failure "$out" "Com port connection failed -?* exit 0"
echo "$passed passed, $failed failed"
((failed == 0))
