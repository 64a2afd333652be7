#!/usr/bin/env bash
# Installs and starts MariaDB where needed, then loads each database afresh from its .sql file
# and gives the user of the default connection string its rights.
set -euo pipefail
cd "$(dirname "$0")"
dpkg -s mariadb-server >/dev/null 2>&1 || { apt-get update && apt-get install -y mariadb-server; }
mariadb -e "SELECT 1" >/dev/null 2>&1 || /etc/init.d/mariadb start
mariadb -e "CREATE USER IF NOT EXISTS backend@localhost IDENTIFIED BY 'backend'"
for db in VMGold WMAdmin VMGSYS; do
    mariadb -e "DROP DATABASE IF EXISTS $db; CREATE DATABASE $db; GRANT ALL ON $db.* TO backend@localhost"
    mariadb "$db" < "$db.sql"
done
