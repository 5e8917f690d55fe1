#!/usr/bin/env bash
# Builds oskstart and the stand-ins in stubs/, then runs it on one desktop a case.
set -e
cd "$(dirname "$0")"
dotnet build -v q
for stub in user32 ole32; do gcc -shared -fPIC -o stubs/lib$stub.so stubs/$stub.c; done
passed=0 failed=0
check() { # expected output, desktop
    printf "$2" > obj/desktop.txt
    out=$(DESKTOP=obj/desktop.txt LD_LIBRARY_PATH=stubs mono bin/Debug/net48/oskstart.exe 2>&1) || true
    [ "$out" = "$1" ] && passed=$((passed + 1)) || { failed=$((failed + 1)); echo "FAIL on $2: got '$out'"; }
}
core=Windows.UI.Core.CoreWindow frame=ApplicationFrameWindow keyboard="Microsoft Text Input Application"
toggled="keyboard toggled over window 0"
# closed: the keyboard at top level; another app in a frame
check "$toggled" "0 $core $keyboard\n"
check "$toggled" "0 $frame\n1 $core Calculator\n"
# open: the keyboard in a later frame; beside the Start menu at top level
check "" "0 $frame\n1 $core Calculator\n0 $frame\n3 $core $keyboard\n"
check "" "0 $core Start\n0 $frame\n2 $core $keyboard\n"
echo "$passed passed, $failed failed"
[ $failed = 0 ]
