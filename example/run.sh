#!/bin/sh
# Builds the example and the game server stand-in, starts the server on the settings' ports, runs
# the example (its input from this terminal), then stops the server. The server's accounts and
# the client's PlayerPrefs are kept in $STATE between runs, so a later run logs in as the same guest.
set -e
cd "$(dirname "$0")/.."
dotnet build example/Example.csproj -nologo -v:q "-clp:ErrorsOnly;NoSummary"
dotnet build stubs/GameServer/GameServer.csproj -nologo -v:q "-clp:ErrorsOnly;NoSummary"
SETTINGS="${LANVOTRA_SETTINGS:-$PWD/example/bin/Debug/net10.0/Resources/Config/settings.txt}"
STATE="${XDG_STATE_HOME:-$HOME/.local/state}/lanvotra"
mkdir -p "$STATE"
export LANVOTRA_PREFS="${LANVOTRA_PREFS:-$STATE/prefs.xml}"
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "$SETTINGS" --accounts "$STATE/accounts.json" &
SERVER=$!
trap 'kill $SERVER' EXIT
sleep 1
dotnet example/bin/Debug/net10.0/Example.dll
