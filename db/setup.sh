#!/usr/bin/env bash
# Installs MariaDB when it is missing, starts it, creates the database and user that
# CADENA_CONEXION names in the README, and loads the schema. Safe to run again.
set -euo pipefail
cd "$(dirname "$0")"

if ! command -v mariadbd >/dev/null 2>&1 && ! command -v mysqld >/dev/null 2>&1; then
    export DEBIAN_FRONTEND=noninteractive
    apt-get update
    apt-get install -y mariadb-server mariadb-client
fi

if ! mysqladmin ping --silent >/dev/null 2>&1; then
    service mariadb start || (mysqld_safe >/dev/null 2>&1 &)
    for i in $(seq 1 30); do
        mysqladmin ping --silent >/dev/null 2>&1 && break
        sleep 1
    done
fi

mysql <<'SQL'
CREATE DATABASE IF NOT EXISTS entitis;
CREATE USER IF NOT EXISTS 'entitis'@'localhost' IDENTIFIED BY 'entitis';
CREATE USER IF NOT EXISTS 'entitis'@'127.0.0.1' IDENTIFIED BY 'entitis';
GRANT ALL PRIVILEGES ON entitis.* TO 'entitis'@'localhost';
GRANT ALL PRIVILEGES ON entitis.* TO 'entitis'@'127.0.0.1';
FLUSH PRIVILEGES;
SQL
mysql entitis < schema.sql
echo "MariaDB ready: database entitis"
