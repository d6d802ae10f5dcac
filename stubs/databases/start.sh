#!/usr/bin/env bash
# Stands in for the database servers a plant's SQL blocks talk to: installs MariaDB and
# PostgreSQL with unixODBC and their ODBC drivers when missing, starts both on 127.0.0.1 only
# (no systemd: started by hand) and makes the test database and user melriVik's tests use:
#   MariaDB    127.0.0.1:3306  database lantalor_test, user lantalor, password lantalor
#   PostgreSQL 127.0.0.1:5432  database lantalor_test, user lantalor, password lantalor
# Run as root. Safe to run again: servers already up are left as they are.
set -e

need=""
for p in mariadb-server postgresql unixodbc odbc-postgresql odbc-mariadb; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update -q >/dev/null
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q $need >/dev/null
fi

# MariaDB
if ! mysqladmin ping >/dev/null 2>&1; then
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    [ -d /var/lib/mysql/mysql ] || mariadb-install-db --user=mysql >/dev/null
    (mysqld_safe --bind-address=127.0.0.1 --port=3306 >/dev/null 2>&1 &)
    for i in $(seq 1 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 0.5; done
fi
mysql -uroot <<'SQL'
CREATE DATABASE IF NOT EXISTS lantalor_test;
CREATE USER IF NOT EXISTS 'lantalor'@'127.0.0.1' IDENTIFIED BY 'lantalor';
CREATE USER IF NOT EXISTS 'lantalor'@'localhost' IDENTIFIED BY 'lantalor';
GRANT ALL ON lantalor_test.* TO 'lantalor'@'127.0.0.1';
GRANT ALL ON lantalor_test.* TO 'lantalor'@'localhost';
FLUSH PRIVILEGES;
SQL

# PostgreSQL
ver=$(ls /usr/lib/postgresql | sort -V | tail -1)
pg_lsclusters -h | grep -q "^$ver main" || pg_createcluster "$ver" main >/dev/null
if ! pg_lsclusters -h | grep -q "^$ver main .* online"; then
    pg_ctlcluster "$ver" main start -- -o "-c listen_addresses=127.0.0.1"
fi
for i in $(seq 1 60); do su postgres -c "psql -qAtc 'select 1'" >/dev/null 2>&1 && break; sleep 0.5; done
su postgres -c "psql -qAt" <<'SQL'
DO $$ BEGIN
  IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'lantalor') THEN
    CREATE ROLE lantalor LOGIN PASSWORD 'lantalor';
  END IF;
END $$;
SQL
su postgres -c "psql -qAtc \"SELECT 1 FROM pg_database WHERE datname = 'lantalor_test'\"" | grep -q 1 \
    || su postgres -c "createdb -O lantalor lantalor_test"
echo "databases: MariaDB and PostgreSQL up on 127.0.0.1 (lantalor_test)"
