#!/usr/bin/env bash
# Stands in for Intranetu8's SQL Server: MariaDB from Debian's packages, installed when missing, started as
# root with sql_mode MSSQL and its data in a folder of its own, /var/lib/intranetu8-mariadb (one server for the
# machine, whichever checkout starts it), listening on localhost only, port 3307 (INTRANETU8_DB_PORT). It creates the database intranetu8 and its user, and loads src/schema.sql.
# Running it again is harmless: a server already answering is kept, and the schema keeps the data.
# The procedures reach it through GX_CONNECTION_DEFAULT, e.g.
#   Server=localhost;Port=3307;Database=intranetu8;User ID=intranetu8;Password=intranetu8
set -euo pipefail
cd "$(dirname "$0")/.."
dir=/var/lib/intranetu8-mariadb
port="${INTRANETU8_DB_PORT:-3307}"
sock="$dir/mysqld.sock"

if ! command -v mariadbd >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi

if ! mariadb-admin --socket="$sock" ping >/dev/null 2>&1; then
  if [ ! -d "$dir/data/mysql" ]; then
    mkdir -p "$dir"
    mariadb-install-db --user=root --datadir="$dir/data" >"$dir/install.log" 2>&1
  fi
  setsid mariadbd --user=root --datadir="$dir/data" --socket="$sock" --port="$port" \
    --bind-address=localhost --sql-mode=MSSQL --pid-file="$dir/mysqld.pid" \
    --log-error="$dir/error.log" </dev/null >/dev/null 2>&1 &
  for _ in $(seq 60); do
    mariadb-admin --socket="$sock" ping >/dev/null 2>&1 && break
    sleep 0.5
  done
  mariadb-admin --socket="$sock" ping >/dev/null 2>&1 || { echo "MariaDB did not start: see $dir/error.log" >&2; exit 1; }
fi

mariadb --socket="$sock" -u root <<'SQL'
CREATE DATABASE IF NOT EXISTS intranetu8;
CREATE USER IF NOT EXISTS 'intranetu8'@'localhost' IDENTIFIED BY 'intranetu8';
GRANT ALL ON intranetu8.* TO 'intranetu8'@'localhost';
SQL
mariadb --socket="$sock" -u root intranetu8 < src/schema.sql
echo "MariaDB (sql_mode MSSQL) is up on localhost:$port, database intranetu8"
