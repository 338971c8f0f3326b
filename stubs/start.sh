#!/usr/bin/env bash
# Starts the stand-ins (gateway and cloud server, the invoicing software) and then the program,
# from the build folder bin/. Data comes from $STUB_DATA, else bin/data (a copy of stubs/data).
cd "$(dirname "$0")/../bin" || exit 1
export STUB_DATA="${STUB_DATA:-$PWD/data}"
mono StandInServers.exe & servers=$!
./Aisino.Framework.Startup & aisino=$!
trap 'kill $servers $aisino 2>/dev/null' EXIT
sleep 2
mono PluginHost.exe
