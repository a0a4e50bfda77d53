#!/bin/bash
# Stops what start.sh started: every process whose pid file lies in the run folder.
ROOT="$(cd "$(dirname "$0")" && pwd)"
SAM_RUN="${SAM_RUN:-$ROOT/.run}"
for f in "$SAM_RUN"/*.pid; do
  [ -f "$f" ] || continue
  kill "$(cat "$f")" 2>/dev/null
  rm -f "$f"
done
exit 0
