#!/bin/bash
# Starts the enclosure power-management stand-in (stubs/enclosure) on SAM_HOST:SAM_ENCLOSURE_PORT, building it
# first if needed, and waits until it accepts connections. Pid file and log in $SAM_RUN; ../../stop.sh ends it.
set -euo pipefail
HERE="$(cd "$(dirname "$0")" && pwd)"
ROOT="$(cd "$HERE/../.." && pwd)"
set -a; . "$ROOT/stack.env"; set +a
SAM_RUN="${SAM_RUN:-$ROOT/.run}"
mkdir -p "$SAM_RUN"
[ -f "$SAM_RUN/enclosure.pid" ] && kill -0 "$(cat "$SAM_RUN/enclosure.pid")" 2>/dev/null && exit 0
DLL="$(ls "$HERE"/bin/*/EnclosureStandIn.dll 2>/dev/null | head -1 || true)"
if [ -z "$DLL" ]; then
  dotnet build "$HERE/EnclosureStandIn.csproj" >"$SAM_RUN/enclosure-build.log" 2>&1
  DLL="$(ls "$HERE"/bin/*/EnclosureStandIn.dll | head -1)"
fi
nohup dotnet "$DLL" >"$SAM_RUN/enclosure.log" 2>&1 &
echo $! >"$SAM_RUN/enclosure.pid"
for i in $(seq 60); do
  (exec 3<>"/dev/tcp/$SAM_HOST/$SAM_ENCLOSURE_PORT") 2>/dev/null && exit 0
  sleep 0.5
done
echo "the enclosure stand-in did not start; see $SAM_RUN/enclosure.log" >&2
exit 1
