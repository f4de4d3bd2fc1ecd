#!/usr/bin/env bash
# Installs what is missing, builds all parts, starts both apps (start.sh) on ALTATRO_PORT (8090 by
# default), runs the tests against them, and stops the apps again.
set -e
top=$(cd "$(dirname "$0")" && pwd)
cd "$top"
missing=""
for p in mono-complete mono-fastcgi-server4 nginx-light sqlite3 curl; do
	dpkg -s "$p" > /dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi
dotnet build Altatro.slnx
export ALTATRO_PORT=${ALTATRO_PORT:-8090}
./start.sh
trap './start.sh stop' EXIT
dotnet test Tests/Altatro.Tests --no-build
