#!/usr/bin/env bash
# OpenDental's database stand-in (259_VALDETIAODSyncCore): MariaDB on loopback with database opendental,
# user opendental/opendental and the OpenDental tables that the OpenDentBusiness stand-in reads and writes
# (db/opendental-schema.sql). Run as root; safe to run again.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
export DEBIAN_FRONTEND=noninteractive
command -v mariadbd >/dev/null || apt-get install -y --no-install-recommends mariadb-server mariadb-client
if ! mariadb-admin ping --silent 2>/dev/null; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  (mysqld_safe --bind-address=127.0.0.1 >/dev/null 2>&1 &)
  for i in $(seq 30); do mariadb-admin ping --silent 2>/dev/null && break; sleep 1; done
fi
mariadb -e "CREATE DATABASE IF NOT EXISTS opendental;
  CREATE USER IF NOT EXISTS 'opendental'@'localhost' IDENTIFIED BY 'opendental';
  CREATE USER IF NOT EXISTS 'opendental'@'127.0.0.1' IDENTIFIED BY 'opendental';
  GRANT ALL ON opendental.* TO 'opendental'@'localhost'; GRANT ALL ON opendental.* TO 'opendental'@'127.0.0.1';"
mariadb opendental < "$here/opendental-schema.sql"
# The stand-in OpenDental install is bin/OpenDental/ (stubs/OpenDentBusiness, stubs/OpenDental and FreeDentalConfig.xml):
# its folder goes where OpenDental's installer records it, in Mono's machine registry, relative to the working folder
# (the suite's bin/, where the programs are started), so that each checkout's sync uses its own bin/OpenDental/.
key=/etc/mono/registry/LocalMachine/software/makemsi/persistingproperties/opendental
mkdir -p "$key"
printf '<values>\n<value name="INSTALLDIR"\ntype="string">OpenDental/</value>\n</values>\n' > "$key/values.xml"
