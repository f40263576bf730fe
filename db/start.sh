#!/usr/bin/env bash
# Starts a throwaway PostgreSQL 15 cluster on 127.0.0.1:55432 (as the postgres user when run as
# root, since initdb refuses root), or reuses the one already running there, then creates the
# databases anew and loads the schema into each: ror_link (the village database, which serves as
# the linkage database too) and ror_phase2 (the phase-2 database). Taluka schemas: haveli.
set -euo pipefail
db=$(cd "$(dirname "$0")" && pwd)
port=55432
data=/tmp/classlibrary1-pg
bin=/usr/lib/postgresql/15/bin
export PGHOST=127.0.0.1 PGPORT=$port PGUSER=postgres PGOPTIONS="-c client_min_messages=warning"
as_postgres() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }

if ! "$bin/pg_isready" -q; then
    rm -rf "$data" && mkdir -p "$data"
    [ "$(id -u)" = 0 ] && chown postgres "$data"
    as_postgres "$bin/initdb" -D "$data" -U postgres --auth=trust -E UTF8 --locale=C.UTF-8 >/dev/null
    as_postgres "$bin/pg_ctl" -D "$data" -l "$data/server.log" -w \
        -o "-p $port -k /tmp -c listen_addresses=127.0.0.1" start >/dev/null
fi

for database in ror_link ror_phase2; do
    psql -q -v ON_ERROR_STOP=1 -d postgres -c "drop database if exists $database" -c "create database $database"
    load() { psql -q -v ON_ERROR_STOP=1 -d "$database" "$@"; }
    load -f "$db/schema.sql"
    load -c "set search_path to rcis_uni" -f "$db/functions.sql"
    for schema in haveli; do
        load -c "create schema $schema" -c "set search_path to $schema" -f "$db/taluka.sql" -f "$db/functions.sql"
    done
done
