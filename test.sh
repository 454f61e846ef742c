#!/bin/bash
# Builds dummy once and runs it as a user does, checking its output and exit code.
cd "$(dirname "$0")"
out=$(mktemp -d)
trap 'rm -rf "$out"' EXIT
dotnet build src/dummy -c Release -o "$out" -v q || exit 1
pass=0 fail=0
ok()
{
    if [ "$1" = 0 ]; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $2"; fi
}
usage="dummy [timeout]" bye="SUCCESS: Bye! :-)"
o=$("$out/dummy"); r=$?
[[ $r = 0 && $o == *"$usage"* && $o == *"$bye"* ]]; ok $? "no argument"
o=$("$out/dummy" abc); r=$?
[[ $r = 0 && $o == *"$usage"* ]]; ok $? "abc"
s=$(date +%s%N)
o=$(LANG=de_DE.UTF-8 LC_ALL=de_DE.UTF-8 "$out/dummy" 1500); r=$?
t=$((($(date +%s%N) - s) / 1000000))
[[ $r = 0 && $o == *"please wait 1.5 second(s)."* && $o == *"$bye"* && $t -ge 1500 ]]; ok $? "1500 under de_DE"
"$out/dummy" -1 > "$out/log" & p=$!
sleep 2
grep -q "please wait unlimited." "$out/log" && kill -0 $p; ok $? "-1"
kill $p
echo "$pass passed, $fail failed"
[ $fail = 0 ]
