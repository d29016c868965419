#!/usr/bin/env bash
# Sets up MariaDB, which plays the LOS database and holds the eNach records of stubs/LendingApi:
# starts it when it isn't running, creates the user nach (password nach) for TCP logins on 127.0.0.1
# and loads stubs/schema.sql. Running it again does no harm.
set -e
cd "$(dirname "$0")"
mysqladmin ping >/dev/null 2>&1 || service mariadb start
for i in $(seq 30); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
mariadb < schema.sql
mariadb -e "CREATE USER IF NOT EXISTS 'nach'@'127.0.0.1' IDENTIFIED BY 'nach';
  GRANT ALL ON lms_los.* TO 'nach'@'127.0.0.1'; GRANT ALL ON enach.* TO 'nach'@'127.0.0.1';"
