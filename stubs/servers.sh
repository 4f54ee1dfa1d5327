#!/usr/bin/env bash
# Starts/stops MariaDB and the TDS stand-in (stubs/SqlServer) for the tests.
#   bash stubs/servers.sh start    # fresh MariaDB data dir, database dbo, db/*.sql loaded, stand-in up
#   bash stubs/servers.sh reload   # drop and recreate dbo, load db/*.sql again
#   bash stubs/servers.sh stop     # kill both by pid, remove the temp data
# Ports: BRAMETO_MARIADB_PORT (13306), BRAMETO_TDS_PORT (14330). State: BRAMETO_STATE.
set -euo pipefail
export LC_ALL=C
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
MPORT="${BRAMETO_MARIADB_PORT:-13306}"
TPORT="${BRAMETO_TDS_PORT:-14330}"
STATE="${BRAMETO_STATE:-/tmp/brameto-servers}"
PROJ="$ROOT/stubs/SqlServer"
DLL="$PROJ/bin/Release/net10.0/SqlServer.dll"

sql() { mariadb --no-defaults --protocol=socket --socket="$(cat "$STATE/dir")/mysql.sock" -u root \
          --default-character-set=utf8mb4 --init-command="SET NAMES utf8mb4 COLLATE utf8mb4_uca1400_as_ci" "$@"; }

wait_port() { # port seconds pidfile
  for _ in $(seq 1 $(( $2 * 5 ))); do
    if (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; then return 0; fi
    if ! kill -0 "$(cat "$3")" 2>/dev/null; then echo "process of $3 died" >&2; return 1; fi
    sleep 0.2
  done
  echo "port $1 not open after $2 s" >&2; return 1
}

load_db() {
  sql -e "DROP DATABASE IF EXISTS dbo; CREATE DATABASE dbo CHARACTER SET utf8mb4 COLLATE utf8mb4_uca1400_as_ci;"
  if [ -d "$ROOT/db" ]; then
    for f in "$ROOT"/db/*.sql; do   # file-name order (LC_ALL=C)
      [ -e "$f" ] || continue
      sql dbo < "$f" || { echo "loading $f failed" >&2; return 1; }
    done
  fi
  # the stand-in caches procedure parameter lists: tell it to forget them
  [ -f "$STATE/tds.pid" ] && kill -HUP "$(cat "$STATE/tds.pid")" 2>/dev/null || true
}

build() {
  # one build at a time on this machine (several checkouts or sessions may start at once)
  (
    flock 9
    if [ ! -f "$DLL" ] || [ -n "$(find "$PROJ" -maxdepth 1 \( -name '*.cs' -o -name '*.csproj' \) -newer "$DLL")" ]; then
      dotnet build "$PROJ/SqlServer.csproj" -c Release -nologo -v q --disable-build-servers >"$STATE/build.log" 2>&1 \
        || { cat "$STATE/build.log" >&2; exit 1; }
    fi
  ) 9>/tmp/brameto-sqlserver-build.lock
}

start() {
  if [ -f "$STATE/mariadb.pid" ] && kill -0 "$(cat "$STATE/mariadb.pid")" 2>/dev/null; then
    echo "already running (state in $STATE); stop first" >&2; return 1
  fi
  mkdir -p "$STATE"
  if [ -f "$STATE/dir" ]; then rm -rf "$(cat "$STATE/dir")"; fi   # left by a run that was not stopped
  local dir; dir="$(mktemp -d /tmp/brameto-mariadb.XXXXXX)"
  echo "$dir" > "$STATE/dir"
  mariadb-install-db --no-defaults --user=root --datadir="$dir/data" --auth-root-authentication-method=normal \
    --skip-test-db >"$dir/install.log" 2>&1 || { cat "$dir/install.log" >&2; return 1; }
  mariadbd --no-defaults --user=root --datadir="$dir/data" --socket="$dir/mysql.sock" \
    --port="$MPORT" --bind-address=127.0.0.1 --skip-name-resolve --pid-file="$dir/mariadbd.pid" \
    --log-error="$dir/error.log" --lower-case-table-names=1 \
    --character-set-server=utf8mb4 --collation-server=utf8mb4_uca1400_as_ci \
    --innodb-buffer-pool-size=128M --innodb-lock-wait-timeout=20 --max-connections=500 \
    >/dev/null 2>&1 &
  echo $! > "$STATE/mariadb.pid"
  wait_port "$MPORT" 60 "$STATE/mariadb.pid" || { cat "$dir/error.log" >&2; return 1; }
  for _ in $(seq 1 50); do sql -e "SELECT 1" >/dev/null 2>&1 && break; sleep 0.2; done
  # root without password over TCP from 127.0.0.1
  sql -e "CREATE USER IF NOT EXISTS 'root'@'127.0.0.1' IDENTIFIED BY '';
          GRANT ALL PRIVILEGES ON *.* TO 'root'@'127.0.0.1' WITH GRANT OPTION; FLUSH PRIVILEGES;"
  load_db
  build
  dotnet "$DLL" "$TPORT" "$MPORT" >"$STATE/tds.log" 2>&1 &
  echo $! > "$STATE/tds.pid"
  wait_port "$TPORT" 60 "$STATE/tds.pid" || { cat "$STATE/tds.log" >&2; return 1; }
  echo "MariaDB on 127.0.0.1:$MPORT (pid $(cat "$STATE/mariadb.pid")), TDS stand-in on 127.0.0.1:$TPORT (pid $(cat "$STATE/tds.pid"))"
}

stop() {
  for n in tds mariadb; do
    if [ -f "$STATE/$n.pid" ]; then
      local pid; pid="$(cat "$STATE/$n.pid")"
      if kill "$pid" 2>/dev/null; then
        for _ in $(seq 1 100); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
        kill -9 "$pid" 2>/dev/null || true
      fi
      rm -f "$STATE/$n.pid"
    fi
  done
  if [ -f "$STATE/dir" ]; then rm -rf "$(cat "$STATE/dir")"; rm -f "$STATE/dir"; fi
  echo "stopped"
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  reload) load_db; echo "reloaded db/*.sql" ;;
  *) echo "usage: $0 start|stop|reload" >&2; exit 2 ;;
esac
