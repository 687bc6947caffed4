#!/usr/bin/env bash
# Readies the Consign database, as root, on a fresh machine or one where PostgreSQL already runs:
# installs and starts PostgreSQL on localhost, creates the role and the database (both named
# consign, as Settings' default connection string expects) when missing, and loads schema.sql and
# sample.sql. Safe to run twice.
set -euo pipefail
cd "$(dirname "$0")"

if ! command -v pg_ctlcluster >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi

version=$(ls /usr/lib/postgresql | sort -n | tail -n 1)
if ! pg_lsclusters -h | grep -q "^$version main"; then
    pg_createcluster "$version" main
fi
pg_ctlcluster "$version" main status >/dev/null 2>&1 || pg_ctlcluster "$version" main start

as_postgres() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -tAc "$1"; }
[ "$(as_postgres "SELECT 1 FROM pg_roles WHERE rolname = 'consign'")" = 1 ] \
    || as_postgres "CREATE ROLE consign LOGIN PASSWORD 'consign'"
[ "$(as_postgres "SELECT 1 FROM pg_database WHERE datname = 'consign'")" = 1 ] \
    || as_postgres "CREATE DATABASE consign OWNER consign"

export PGPASSWORD=consign
for file in schema.sql sample.sql; do
    psql -q -v ON_ERROR_STOP=1 -h localhost -U consign -d consign -f "$file"
done
echo "Consign database ready"
