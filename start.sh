#!/usr/bin/env bash
# Starts both web apps on 127.0.0.1:${ALTATRO_PORT:-8080}: AltatroWebForum (008) at /WebForum/ and
# AltatroWeb (003) at /Altatro/, through fastcgi-mono-server4 behind nginx-light, as one forum over one
# database file, made from 004_AltatroAccessTask/db/Altatro.sql when missing. `./start.sh stop` stops both.
# Build first (dotnet build Altatro.slnx): the apps run from their src/bin folders.
set -e
top=$(cd "$(dirname "$0")" && pwd)
port=${ALTATRO_PORT:-8080}
fcgi=${ALTATRO_FASTCGI_PORT:-$((port + 1))}
run=$top/run
export MONO_IOMAP=all

stop() {
	for p in nginx fastcgi; do
		[ -f "$run/$p.pid" ] || continue
		pid=$(cat "$run/$p.pid")
		kill "$pid" 2>/dev/null || true
		for i in $(seq 1 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
		rm -f "$run/$p.pid"
	done
}
if [ "$1" = stop ]; then stop; exit 0; fi
stop

mkdir -p "$run/www" "$run/tmp"
# One forum: the database file and the attachments folder are WebForum's; AltatroWeb's App_Data and
# Uploads/Users are links to them (a folder of its own from before is moved into run/).
forum=$top/008_AltatroWebForum/src
mkdir -p "$forum/App_Data" "$forum/Uploads/Users" "$top/003_AltatroWeb/src/Uploads"
[ -f "$forum/App_Data/Altatro.sqlite" ] || sqlite3 "$forum/App_Data/Altatro.sqlite" < "$top/004_AltatroAccessTask/db/Altatro.sql" > /dev/null
for link in App_Data:../../008_AltatroWebForum/src/App_Data Uploads/Users:../../../008_AltatroWebForum/src/Uploads/Users; do
	at=$top/003_AltatroWeb/src/${link%%:*}
	[ -L "$at" ] || [ ! -e "$at" ] || mv "$at" "$run/003_AltatroWeb.$(basename "$at").$(date +%s)"
	ln -sfn "${link#*:}" "$at"
done
for app in 008_AltatroWebForum:WebForum 003_AltatroWeb:Altatro; do
	ln -sfn "$top/${app%%:*}/src" "$run/www/${app##*:}"
done

cat > "$run/nginx.conf" <<CONF
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 256; }
http {
	access_log $run/nginx-access.log;
	client_body_temp_path $run/tmp/body;
	fastcgi_temp_path $run/tmp/fastcgi;
	proxy_temp_path $run/tmp/proxy;
	uwsgi_temp_path $run/tmp/uwsgi;
	scgi_temp_path $run/tmp/scgi;
	client_max_body_size 4m;
	server {
		listen 127.0.0.1:$port;
		root $run/www;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_pass 127.0.0.1:$fcgi;
		}
	}
}
CONF

nohup fastcgi-mono-server4 /socket=tcp:127.0.0.1:$fcgi \
	/applications=/WebForum:$run/www/WebForum,/Altatro:$run/www/Altatro \
	> "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
nginx -c "$run/nginx.conf"
for app in WebForum Altatro; do
	for i in $(seq 1 120); do
		[ "$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$port/$app/ListBoard.aspx")" = 200 ] && break
		sleep 1
	done
done
echo "WebForum: http://127.0.0.1:$port/WebForum/  Altatro: http://127.0.0.1:$port/Altatro/"
