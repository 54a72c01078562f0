#!/bin/bash
# Legt die Firebird-Datenbank des AufgabenServers (Version 1, aus schema.sql) an,
# aber nur, wenn die Datei noch nicht existiert. Den Rest (Version 2..26) erledigt
# DBUpdate beim ersten Serverstart.
#   Aufruf: create-db.sh PFAD.FDB
# Embedded (Engine12 aus firebird3.0-server-core, kein Serverprozess). isql-fb liegt in
# firebird3.0-utils; ein anderes isql laesst sich mit ISQL=... vorgeben.
set -euo pipefail

if [ $# -ne 1 ] || [ -z "$1" ]; then
    echo "Aufruf: $0 PFAD.FDB" >&2
    exit 2
fi

db=$1
if [ -e "$db" ]; then
    echo "Datenbank $db existiert bereits - nichts zu tun."
    exit 0
fi

case $db in
    /*) ;;
    *) db="$(pwd)/$db" ;;
esac
mkdir -p "$(dirname "$db")"

here=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
isql=${ISQL:-isql-fb}

script=$(mktemp)
trap 'rm -f "$script"' EXIT
{
    printf "CREATE DATABASE '%s' USER 'SYSDBA' PAGE_SIZE 8192 DEFAULT CHARACTER SET ISO8859_2;\n" "${db//\'/\'\'}"
    cat "$here/schema.sql"
} > "$script"

# -b: beim ersten Fehler abbrechen; -ch UTF8: Skript ist UTF-8.
if ! "$isql" -q -b -ch UTF8 -user SYSDBA -i "$script"; then
    echo "Anlegen von $db fehlgeschlagen." >&2
    rm -f "$db"
    exit 1
fi
echo "Datenbank $db angelegt (Version 1)."
