#!/usr/bin/env bash
# Starts the example: makes sure MariaDB runs and the database of the connection setting (PLAZAS_BD,
# by default gestionplazas) has the schema, builds, and opens the host window with the module.
set -e
cd "$(dirname "$0")/.."
if ! mysqladmin ping --silent >/dev/null 2>&1; then
  service mariadb start >/dev/null 2>&1 || (mysqld_safe >/dev/null 2>&1 &)
  for i in $(seq 30); do mysqladmin ping --silent >/dev/null 2>&1 && break; sleep 1; done
fi
mysql -uroot -e "CREATE USER IF NOT EXISTS 'plazas'@'localhost' IDENTIFIED BY 'plazas'; GRANT ALL ON *.* TO 'plazas'@'localhost';"
if ! mysql -uroot -e "USE gestionplazas" 2>/dev/null; then
  mysql -uroot -e "CREATE DATABASE gestionplazas CHARACTER SET utf8mb4"
  mysql -uroot gestionplazas < BD/Esquema.sql
fi
dotnet build ejemplo/Ejemplo.csproj -v q -nologo
LANG=es_ES.UTF-8 MONO_IOMAP=all exec mono ejemplo/bin/Debug/net48/Ejemplo.exe
