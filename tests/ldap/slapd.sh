#!/usr/bin/env bash
# Stand-in for the domain's directory (Active Directory) behind "Aus Domäne" in Mitarbeiter_Hinzufügen_Form:
# Debian's slapd on 127.0.0.1:389 with the users of benutzer.ldif. Its database has the empty suffix, as the
# client searches from the root of "LDAP://<Domäne>" (setting Domäne = 127.0.0.1 points the client here).
# slapd.sh [start]: installs slapd if missing, creates a fresh database and starts it; slapd.sh stop: stops it.
set -euo pipefail
hier=$(cd "$(dirname "$0")" && pwd)
ordner=/tmp/aufgaben-ldap
if [ "${1:-start}" = stop ]; then
  [ -f "$ordner/slapd.pid" ] && kill "$(cat "$ordner/slapd.pid")" || true
  exit 0
fi
if ! command -v slapd >/dev/null; then
  export DEBIAN_FRONTEND=noninteractive
  apt-get install -y -qq slapd >/dev/null 2>&1 || { apt-get update -qq && apt-get install -y -qq slapd >/dev/null; }
fi
[ -f "$ordner/slapd.pid" ] && kill -0 "$(cat "$ordner/slapd.pid")" 2>/dev/null && exit 0
rm -rf "$ordner" && mkdir -p "$ordner/db"
cat > "$ordner/slapd.conf" <<KONF
include /etc/ldap/schema/core.schema
include /etc/ldap/schema/cosine.schema
include /etc/ldap/schema/inetorgperson.schema
include $hier/ad.schema
pidfile $ordner/slapd.pid
modulepath /usr/lib/ldap
moduleload back_mdb
database mdb
suffix ""
directory $ordner/db
KONF
slapadd -f "$ordner/slapd.conf" -l "$hier/benutzer.ldif" 2>/dev/null
slapd -f "$ordner/slapd.conf" -h ldap://127.0.0.1:389/ </dev/null >/dev/null 2>&1
for i in $(seq 50); do [ -f "$ordner/slapd.pid" ] && exit 0; sleep 0.1; done
echo "slapd startet nicht" >&2; exit 1
