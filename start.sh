#!/bin/bash
# Starts the whole stack on 127.0.0.1, in order: MariaDB and the SQL Server stand-in, the directory
# stand-in, then the web host. Prints the URLs. ./stop.sh ends what this started.
set -euo pipefail
ROOT="$(cd "$(dirname "$0")" && pwd)"
set -a; . "$ROOT/stack.env"; set +a
export SAM_ROOT="$ROOT" SAM_RUN="${SAM_RUN:-$ROOT/.run}"
mkdir -p "$SAM_RUN"

# 1. MariaDB with the product's database, and the SQL Server stand-in (stubs/sqlserver)
[ -x "$ROOT/stubs/sqlserver/start.sh" ] && "$ROOT/stubs/sqlserver/start.sh"
# 2. Directory stand-in (stubs/directory)
[ -x "$ROOT/stubs/directory/start.sh" ] && "$ROOT/stubs/directory/start.sh"
# 3. Web host
# (web host section)
exit 0
