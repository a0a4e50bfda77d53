#!/bin/bash
# Stops what start.sh started: every process whose pid file lies in the run folder.
ROOT="$(cd "$(dirname "$0")" && pwd)"
SAM_RUN="${SAM_RUN:-$ROOT/.run}"
# The web host first, then the rest; each is waited for, so its ports are free when this returns.
for f in "$SAM_RUN"/nginx.pid "$SAM_RUN"/fastcgi.pid "$SAM_RUN"/*.pid; do
  [ -f "$f" ] || continue
  pid="$(cat "$f")"
  kill "$pid" 2>/dev/null
  for i in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
  rm -f "$f"
done
exit 0
