#!/usr/bin/env bash
# Installs PostgreSQL where it is missing, starts it, recreates the role and database
# `translator` and loads schema.sql then seed.sql. Runs as root, with no input, any number of times.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)

if ! command -v pg_ctlcluster >/dev/null 2>&1 || [ -z "$(ls /etc/postgresql 2>/dev/null)" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi

version=$(ls /etc/postgresql | sort -V | tail -n 1)
pg_ctlcluster "$version" main start 2>/dev/null || pg_ctlcluster "$version" main status >/dev/null

psql_admin() { su postgres -c "PGOPTIONS='-c client_min_messages=warning' psql -v ON_ERROR_STOP=1 -q $*"; }
psql_admin "-c 'DROP DATABASE IF EXISTS translator WITH (FORCE)'"
psql_admin "-c 'DROP ROLE IF EXISTS translator'"
psql_admin "-c \"CREATE ROLE translator LOGIN PASSWORD 'translator'\""
psql_admin "-c 'CREATE DATABASE translator OWNER translator'"

export PGPASSWORD=translator
psql -v ON_ERROR_STOP=1 -q -h localhost -U translator -d translator -f "$here/schema.sql"
psql -v ON_ERROR_STOP=1 -q -h localhost -U translator -d translator -o /dev/null -f "$here/seed.sql"
echo "database translator ready on localhost:5432"
