#!/bin/sh
# Builds the example and the game server stand-in, starts the server on the settings' ports, runs
# the example (its input from this terminal), then stops the server.
set -e
cd "$(dirname "$0")/.."
dotnet build example/Example.csproj -nologo -v:q -clp:ErrorsOnly
dotnet build stubs/GameServer/GameServer.csproj -nologo -v:q -clp:ErrorsOnly
SETTINGS="${LANVOTRA_SETTINGS:-$PWD/example/bin/Debug/net10.0/Resources/Config/settings.txt}"
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "$SETTINGS" &
SERVER=$!
trap 'kill $SERVER' EXIT
sleep 1
dotnet example/bin/Debug/net10.0/Example.dll
