#!/usr/bin/env bash
# Practice database stand-in: PostgreSQL on loopback with schema admin (db/schema.sql), reached through
# unixODBC and odbc-postgresql under the data source name the code uses. Run as root; safe to run again.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
export DEBIAN_FRONTEND=noninteractive
apt-get install -y --no-install-recommends postgresql odbc-postgresql unixodbc python3

ver="$(ls /usr/lib/postgresql | sort -V | tail -1)"
pg_lsclusters -h | grep -q "^$ver main" || pg_createcluster "$ver" main
pg_conftool "$ver" main set listen_addresses localhost
pg_ctlcluster "$ver" main start 2>/dev/null || pg_ctlcluster "$ver" main reload

psql_pg() { su postgres -c "psql -v ON_ERROR_STOP=1 -qAt $*"; }
until su postgres -c "pg_isready -q"; do sleep 1; done
[ "$(psql_pg "-c \"SELECT 1 FROM pg_roles WHERE rolname = 'admin'\"")" = 1 ] || psql_pg "-c \"CREATE ROLE admin LOGIN PASSWORD 'ADMIN'\""
[ "$(psql_pg "-c \"SELECT 1 FROM pg_database WHERE datname = 'PelneroSQL'\"")" = 1 ] || psql_pg "-c 'CREATE DATABASE \"PelneroSQL\" OWNER admin'"
# eDex (143) signs in as the product's own user dtxuser with an empty password: a member of admin, trusted on loopback.
[ "$(psql_pg "-c \"SELECT 1 FROM pg_roles WHERE rolname = 'dtxuser'\"")" = 1 ] || psql_pg "-c 'CREATE ROLE dtxuser LOGIN IN ROLE admin'"
hba="/etc/postgresql/$ver/main/pg_hba.conf"
grep -q dtxuser "$hba" || { sed -i '0,/^host /s//host    PelneroSQL      dtxuser         127.0.0.1\/32            trust\nhost /' "$hba"; pg_ctlcluster "$ver" main reload; }
PGPASSWORD=ADMIN PGOPTIONS=--client-min-messages=warning psql -h 127.0.0.1 -U admin -d PelneroSQL -v ON_ERROR_STOP=1 -q -f "$here/schema.sql"
# c-tree's BIT columns take the numbers 0 and 1: an assignment cast (only the superuser may create one).
su postgres -c "psql -v ON_ERROR_STOP=1 -q -d PelneroSQL" <<'SQL'
DO $$ BEGIN CREATE CAST (smallint AS boolean) WITH FUNCTION admin.bit_of(smallint) AS ASSIGNMENT; EXCEPTION WHEN duplicate_object THEN NULL; END $$;
-- and from the integers that 266's claim status writes bind (PostgreSQL's own integer-to-boolean cast, made an assignment cast).
UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype;
SQL

# The c-tree dialect that the code sends (SYSTIMESTAMP, SELECT TOP n SKIP m): a loopback proxy in front of PostgreSQL,
# on c-tree's port 6597 (stubs/CtreeDialectProxy); started again when its script is newer than the running one.
proxy="$(cd "$here/../stubs/CtreeDialectProxy" && pwd)/ctree_dialect_proxy.py" pidf=/run/ctree-dialect-proxy.pid
alive() { [ -f "$pidf" ] && grep -qsF "$1" "/proc/$(cat "$pidf")/cmdline"; }
if ! alive "$proxy" || [ "$proxy" -nt "$pidf" ]; then
  if alive ctree_dialect_proxy.py; then old="$(cat "$pidf")"; kill "$old"; while kill -0 "$old" 2>/dev/null; do sleep 0.1; done; fi
  setsid python3 "$proxy" 6597 5432 </dev/null >/dev/null 2>&1 & echo $! > "$pidf"
  for i in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/6597) 2>/dev/null && break; sleep 0.2; done
  alive "$proxy"
fi

# Data source on the driver that odbc-postgresql registers (name as the code's ODBC paths use it: "DSN=c-treeACE ODBC Driver").
odbcinst -u -s -l -n "c-treeACE ODBC Driver" >/dev/null 2>&1 || true
printf '[c-treeACE ODBC Driver]\nDriver=PostgreSQL Unicode\nServername=127.0.0.1\nPort=6597\nDatabase=PelneroSQL\nUsername=admin\nPassword=ADMIN\nBoolsAsChar=0\nBI=4\n' > /tmp/pg-odbc.ini
odbcinst -i -s -l -f /tmp/pg-odbc.ini
rm -f /tmp/pg-odbc.ini

# Easy Dental's database (045's ePrescribe back-end): schema easydental, reached as data source "Easy Dental" through the
# stand-in for Easy Dental's ODBC driver (stubs/EasyDentalOdbc: psqlODBC reading the driver's statement format).
PGPASSWORD=ADMIN PGOPTIONS=--client-min-messages=warning psql -h 127.0.0.1 -U admin -d PelneroSQL -v ON_ERROR_STOP=1 -q -f "$here/easydental-schema.sql"
psqlodbc="$(dirname "$(dpkg -L odbc-postgresql | grep -m1 '/psqlodbcw\.so$')")" driver=/usr/local/lib/easydental_odbc.so
gcc -shared -fPIC -O2 -Wall -o "$driver.new" "$here/../stubs/EasyDentalOdbc/easydental_odbc.c" -Wl,--no-as-needed -L"$psqlodbc" -l:psqlodbcw.so -Wl,-rpath,"$psqlodbc" -ldl
mv -f "$driver.new" "$driver"
odbcinst -u -d -n "Easy Dental ODBC Driver" >/dev/null 2>&1 || true
odbcinst -u -s -l -n "Easy Dental" >/dev/null 2>&1 || true
printf '[Easy Dental ODBC Driver]\nDriver=%s\n' "$driver" > /tmp/ed-odbc.ini && odbcinst -i -d -f /tmp/ed-odbc.ini >/dev/null
printf '[Easy Dental]\nDriver=Easy Dental ODBC Driver\nServername=127.0.0.1\nPort=5432\nDatabase=PelneroSQL\nUsername=admin\nPassword=ADMIN\nBoolsAsChar=0\nBI=4\nConnSettings=SET search_path TO easydental\n' > /tmp/ed-odbc.ini
odbcinst -i -s -l -f /tmp/ed-odbc.ini
rm -f /tmp/ed-odbc.ini
