#!/usr/bin/env bash
# Builds the solution and runs the tests: makes sure MariaDB runs and has the user the tests connect as
# (each test run loads BD/Esquema.sql into a fresh database of its own).
set -e
cd "$(dirname "$0")"
if ! mysqladmin ping --silent >/dev/null 2>&1; then
  service mariadb start >/dev/null 2>&1 || (mysqld_safe >/dev/null 2>&1 &)
  for i in $(seq 30); do mysqladmin ping --silent >/dev/null 2>&1 && break; sleep 1; done
fi
# Databases left by earlier runs go first.
for db in $(mysql -uroot -N -e "SHOW DATABASES LIKE 'plazas\_test\_%'"); do mysql -uroot -e "DROP DATABASE \`$db\`"; done
mysql -uroot -e "CREATE USER IF NOT EXISTS 'plazas'@'localhost' IDENTIFIED BY 'plazas'; GRANT ALL ON *.* TO 'plazas'@'localhost';"
export LANG=es_ES.UTF-8 MONO_IOMAP=all DOTNET_CLI_UI_LANGUAGE=en
xvfb-run -a dotnet test Modulo_GestionPlazas.slnx "$@"
