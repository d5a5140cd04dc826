#!/usr/bin/env bash
# Installs MariaDB (Debian's mariadb-server) if it is missing, starts it if it is not running,
# and creates the database user of the API and the UI.
set -e
if ! command -v mariadbd >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
if ! mariadb-admin ping >/dev/null 2>&1; then
    service mariadb start
fi
mariadb -e "CREATE USER IF NOT EXISTS 'chemselect'@'localhost' IDENTIFIED BY 'chemselect';
            GRANT ALL PRIVILEGES ON \`chemselect%\`.* TO 'chemselect'@'localhost';"
