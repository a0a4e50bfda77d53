#!/bin/bash
# Stand-in for Microsoft SQL Server: starts MariaDB on 127.0.0.1 with a fresh data directory under
# $SAM_RUN, loads the product's database from database/ (schema, then procedures, then seed files),
# then starts the TDS front (stubs/sqlserver) that hands every request to it, and waits until it
# accepts connections. Pid files and logs go to $SAM_RUN; ../../stop.sh ends both.
set -euo pipefail
HERE="$(cd "$(dirname "$0")" && pwd)"
ROOT="$(cd "$HERE/../.." && pwd)"
set -a; . "$ROOT/stack.env"; set +a
SAM_RUN="${SAM_RUN:-$ROOT/.run}"
mkdir -p "$SAM_RUN"
alive() { [ -f "$SAM_RUN/$1.pid" ] && kill -0 "$(cat "$SAM_RUN/$1.pid")" 2>/dev/null; }
# Already running (start.sh run again): leave the database as it is.
if alive mariadb && alive sqlserver; then exit 0; fi

DATADIR="$SAM_RUN/mariadb"
SOCK="$SAM_RUN/mariadb.sock"
rm -rf "$DATADIR"
mkdir -p "$DATADIR"
mariadb-install-db --no-defaults --user=root --datadir="$DATADIR" --auth-root-authentication-method=socket \
  --skip-test-db >"$SAM_RUN/mariadb-install.log" 2>&1
nohup mariadbd --no-defaults --user=root --datadir="$DATADIR" --bind-address="$SAM_HOST" --port="$SAM_MARIADB_PORT" \
  --socket="$SOCK" --pid-file="$SAM_RUN/mariadb.pid" --log-error="$SAM_RUN/mariadb.log" --skip-log-bin \
  --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci --lower-case-table-names=1 >/dev/null 2>&1 &
for i in $(seq 60); do
  mariadb-admin --no-defaults --socket="$SOCK" -uroot ping >/dev/null 2>&1 && break
  sleep 0.5
done
mariadb-admin --no-defaults --socket="$SOCK" -uroot ping >/dev/null

# The product's database, case-insensitive as the code expects of SQL Server's default collation.
sql() { mariadb --no-defaults --socket="$SOCK" -uroot "$@"; }
sql <<EOF
CREATE DATABASE \`$SAM_DB_NAME\` CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER '$SAM_DB_USER'@'127.0.0.1' IDENTIFIED BY '$SAM_DB_PASSWORD';
CREATE USER '$SAM_DB_USER'@'localhost' IDENTIFIED BY '$SAM_DB_PASSWORD';
GRANT ALL ON \`$SAM_DB_NAME\`.* TO '$SAM_DB_USER'@'127.0.0.1', '$SAM_DB_USER'@'localhost';
EOF
# Load order: schema.sql, schema-*.sql, then every other file (one per stored procedure), then seed.sql, seed-*.sql;
# by name within each.
cd "$ROOT/database"
files="schema.sql $(ls schema-*.sql 2>/dev/null | LC_ALL=C sort) $(ls *.sql | grep -v -e '^schema' -e '^seed' | LC_ALL=C sort) seed.sql $(ls seed-*.sql 2>/dev/null | LC_ALL=C sort)"
for f in $files; do
  sql "$SAM_DB_NAME" <"$f" || { echo "database/$f failed to load" >&2; exit 1; }
done

# The TDS front.
DLL="$(ls "$HERE"/bin/*/SqlServerStandIn.dll 2>/dev/null | head -1 || true)"
if [ -z "$DLL" ]; then
  dotnet build "$HERE/SqlServerStandIn.csproj" >"$SAM_RUN/sqlserver-build.log" 2>&1
  DLL="$(ls "$HERE"/bin/*/SqlServerStandIn.dll | head -1)"
fi
nohup dotnet "$DLL" >"$SAM_RUN/sqlserver.log" 2>&1 &
echo $! >"$SAM_RUN/sqlserver.pid"
for i in $(seq 60); do
  (exec 3<>"/dev/tcp/$SAM_HOST/$SAM_SQL_PORT") 2>/dev/null && exit 0
  sleep 0.5
done
echo "the SQL Server stand-in did not start; see $SAM_RUN/sqlserver.log" >&2
exit 1
