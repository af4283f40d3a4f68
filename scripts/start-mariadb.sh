#!/usr/bin/env bash
# Starts a MariaDB server of its own on 127.0.0.1:3306 (data in ${MARIADB_DIR:-/tmp/garvevan-db}),
# loads the song database schema (table names are case-blind: the given SQL mixes Musicinfo
# and musicinfo) and adds the user the terminal and the tests log in with.
set -e
dir=${MARIADB_DIR:-/tmp/garvevan-db}
here=$(cd "$(dirname "$0")/.." && pwd)
if ! mariadb-admin --socket="$dir/sock" ping >/dev/null 2>&1; then
  if [ ! -d "$dir/data/mysql" ]; then
    mkdir -p "$dir"
    mariadb-install-db --user=root --datadir="$dir/data" --lower-case-table-names=1 >/dev/null
  fi
  mariadbd --user=root --datadir="$dir/data" --lower-case-table-names=1 --socket="$dir/sock" --bind-address=127.0.0.1 --port=3306 >"$dir/log" 2>&1 &
  for i in $(seq 1 100); do
    mariadb-admin --socket="$dir/sock" ping >/dev/null 2>&1 && break
    sleep 0.2
  done
fi
mariadb --socket="$dir/sock" -u root < "$here/schema.sql"
mariadb --socket="$dir/sock" -u root -e "CREATE USER IF NOT EXISTS 'ktv'@'127.0.0.1' IDENTIFIED BY 'ktv'; GRANT ALL ON \`garvevan%\`.* TO 'ktv'@'127.0.0.1';"
