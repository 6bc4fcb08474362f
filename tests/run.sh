#!/usr/bin/env bash
cd "$(dirname "$0")/.." || exit 1
dotnet build -v q || exit 1
passed=0 failed=0
check() { if [[ $2 == $3 ]]; then ((passed++)); else ((failed++)); echo "FAIL $1: $2"; fi; }
out=$(dotnet run --no-build -- /dev/ttyNONE +4915112345678 hi; echo " exit $?")
check failure "$out" "Com port connection failed -?* exit 1"
port=$(mktemp -u)
python3 stubs/modem.py $port >$port.log &
for i in {1..50}; do [ -e $port ] || sleep 0.1; done
out=$(dotnet run --no-build -- $port +4915112345678 hi there; echo " exit $?")
kill $!
check send "$out" "Com port has been connected Success fully!.Message successfully sent to +4915112345678 exit 0"
check modem "$(cat $port.log)" "*AT+CMGS=21?0001000D91945111325476F8000008E834888E2ECBCB*"
rm -f $port $port.log
echo "$passed passed, $failed failed"
((failed == 0))
