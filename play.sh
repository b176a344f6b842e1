#!/usr/bin/env bash
# Starts the game: builds it quietly, starts the stand-in config server (stubs/ConfigServer) on
# 127.0.0.1:8765 unless GAME_SERVER_URL is already set, runs the host (it reads typed commands on
# standard input; this script's arguments go to it) and stops the server when the game exits.
set -u
cd "$(dirname "$0")"

build() {
    local out
    if ! out=$(dotnet build "$1" -nologo -v q -clp:ErrorsOnly 2>&1); then
        echo "$out" >&2
        exit 1
    fi
}

build host/Host.csproj

server_pid=
if [ -z "${GAME_SERVER_URL:-}" ]; then
    build stubs/ConfigServer/ConfigServer.csproj
    # The server's standard input is a pipe held open by this script, so the server also ends
    # when this script ends.
    exec 3> >(exec dotnet stubs/ConfigServer/bin/Debug/net10.0/ConfigServer.dll 8765 stubs/ConfigServer/config.json >/dev/null)
    server_pid=$!
    for i in $(seq 100); do
        (exec 9<>/dev/tcp/127.0.0.1/8765) 2>/dev/null && break
        sleep 0.1
    done
fi

dotnet host/bin/Debug/net10.0/Host.dll "$@" 3>&-
status=$?

if [ -n "$server_pid" ]; then
    exec 3>&-
    kill "$server_pid" 2>/dev/null
fi
exit $status
