#!/usr/bin/env bash
# Startet den AufgabenServer unter mono-service im Vordergrund (Strg+C / SIGTERM beendet ihn).
# Umgebung: AUFGABEN_PORT (sonst der Port aus der Registry, ab Werk 5698), AUFGABEN_DB (data/Aufgaben.FDB neben diesem Skript),
# MONO_REGISTRY_PATH (ein eigener Registry-Ordner, z. B. für Tests).
set -euo pipefail
here=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
db=${AUFGABEN_DB:-$here/data/Aufgaben.FDB}
exe=$here/bin/Debug/net48/AufgabenServer.exe

[ -f "$exe" ] || dotnet build "$here/AufgabenServer.csproj" -nologo -v q
"$here/db/create-db.sh" "$db"

# Die Einstellungen, die ServerConfiguration aus HKLM\SOFTWARE\AufgabenServer liest; gibt den Port aus.
port=$(csharp -e "var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"SOFTWARE\AufgabenServer\"); k.SetValue(\"ServerHost\", \"127.0.0.1\"); ${AUFGABEN_PORT:+k.SetValue(\"ServerPort\", $AUFGABEN_PORT); }k.SetValue(\"DbName\", @\"$db\"); Console.WriteLine(k.GetValue(\"ServerPort\", 5698)); k.Close();")

# Unter Mono zählt IsPortAvailable auch TIME_WAIT-Sockets eines vorigen Laufs auf dem Port, OnStart lauscht dann nicht: abwarten.
while [ -n "$(ss -Htn state time-wait "( sport = :$port )")" ]; do sleep 1; done

# FbServerType.Embedded lädt libfbembed: Debians libfbclient mit der Engine12 öffnet die Datei selbst.
fbembed=$here/bin/fbembed
mkdir -p "$fbembed"
ln -sf "$(ldconfig -p | awk '/libfbclient\.so\.2 /{print $NF; exit}')" "$fbembed/libfbembed.so"
export LD_LIBRARY_PATH=$fbembed${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}
export MONO_IOMAP=all

lock=$(mktemp -u "${TMPDIR:-/tmp}/aufgabenserver.XXXXXX.lock")
cd "$(dirname "$exe")"
exec mono-service --debug -l:"$lock" "$exe"
