#!/bin/sh
# Stand-in for the ERP's database server: starts a private MariaDB server on this machine (own data
# folder, localhost only, port QUATEFEN_DB_PORT or 3307), loads schema.sql and data.sql beside this
# script and prints QuateFen's ODBC connection string. A server already running there is reloaded.
set -e
here=$(cd "$(dirname "$0")" && pwd)
port=${QUATEFEN_DB_PORT:-3307}
folder=${QUATEFEN_DB_DIR:-${TMPDIR:-/tmp}/quatefen-db-$port}
socket="$folder/mariadb.sock"
if ! mariadb-admin --no-defaults --socket="$socket" -u root ping >/dev/null 2>&1; then
  rm -rf "$folder"
  mkdir -p "$folder"
  mariadb-install-db --no-defaults --user=root --datadir="$folder/data" --auth-root-authentication-method=normal \
    --lower-case-table-names=1 >"$folder/install.log" 2>&1
  mariadbd --no-defaults --user=root --datadir="$folder/data" --socket="$socket" --port="$port" --bind-address=127.0.0.1 \
    --lower-case-table-names=1 --pid-file="$folder/mariadb.pid" --log-error="$folder/error.log" </dev/null >/dev/null 2>&1 &
  tries=0
  until mariadb-admin --no-defaults --socket="$socket" -u root ping >/dev/null 2>&1; do
    tries=$((tries + 1))
    [ "$tries" -lt 60 ] || { cat "$folder/error.log" >&2; exit 1; }
    sleep 1
  done
fi
mariadb --no-defaults --socket="$socket" -u root --default-character-set=utf8mb4 <"$here/schema.sql"
mariadb --no-defaults --socket="$socket" -u root --default-character-set=utf8mb4 <"$here/data.sql"
echo "Driver={MariaDB Unicode};Server=127.0.0.1;Port=$port;Database=PUB;User=quatefen;Password=quatefen;"
