#!/usr/bin/env bash
# Starts the site on this machine: fastcgi-mono-server4 for the site root behind nginx on 127.0.0.1.
#   bash start.sh [PORT] [SITE_ROOT]   start (default 8080 and Solsabex.Web); run the build first
#   bash start.sh stop [PORT]          stop what was started on that port, by process id
# Process ids, the socket, logs and nginx's temporary files go to run/PORT/ in this folder.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
if [ "${1:-}" = stop ]; then
    run="$here/run/${2:-8080}"
    for pidfile in "$run/nginx.pid" "$run/fastcgi.pid"; do
        [ -f "$pidfile" ] && kill "$(cat "$pidfile")" 2>/dev/null || true
        rm -f "$pidfile"
    done
    exit 0
fi
port=${1:-8080}
site=$(cd "${2:-$here/Solsabex.Web}" && pwd)
run="$here/run/$port"
mkdir -p "$run/tmp"
rm -f "$run/fastcgi.sock"
[ -f "$site/App_Data/Solsabex.db" ] || sqlite3 "$site/App_Data/Solsabex.db" < "$site/App_Data/Solsabex.sql"
export MONO_IOMAP=all
fastcgi-mono-server4 --applications=/:"$site" --socket=unix --filename="$run/fastcgi.sock" \
    > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
sed -e "s|@PORT@|$port|g" -e "s|@SITE@|$site|g" -e "s|@RUN@|$run|g" "$here/nginx.conf.in" > "$run/nginx.conf"
for _ in $(seq 300); do [ -S "$run/fastcgi.sock" ] && break; sleep 0.1; done
chmod 666 "$run/fastcgi.sock"
nginx -c "$run/nginx.conf" -p "$run" 2>>"$run/nginx-error.log"
echo "Solsabex is at http://127.0.0.1:$port/ (stop: bash start.sh stop $port)"
