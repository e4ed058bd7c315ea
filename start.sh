#!/usr/bin/env bash
# Starts the web servers' stand-in on a loopback port, then the host, which reads the player's commands from stdin.
# Usage: bash start.sh [scene name or index]   (PORT and UNITY_PLAYERPREFS may be set beforehand)
set -u
cd "$(dirname "$0")"
PORT=${PORT:-8765}
export UNITY_PLAYERPREFS=${UNITY_PLAYERPREFS:-$HOME/.boat-parking-prefs}
dotnet build example/Example.csproj -v q -nologo >/dev/null && dotnet build stubs/Server/Server.csproj -v q -nologo >/dev/null || exit 1
dotnet stubs/Server/bin/Debug/net10.0/Server.dll "$PORT" >&2 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
http_proxy=http://127.0.0.1:$PORT dotnet example/bin/Debug/net10.0/Example.dll "$@"
