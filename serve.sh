#!/bin/sh
# Starts the site: fastcgi-mono-server4 for web/ on 127.0.0.1:9000 behind nginx on 127.0.0.1:8080.
# Ctrl-C stops both. Build first (see README).
ROOT=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$ROOT/nginx/logs" "$ROOT/nginx/tmp"
sed "s#@ROOT@#$ROOT#g" "$ROOT/nginx/nginx.conf.in" > "$ROOT/nginx/nginx.conf"
export MONO_IOMAP=all
fastcgi-mono-server4 /applications=/:"$ROOT/web/" /socket=tcp:127.0.0.1:9000 /printlog=true > "$ROOT/nginx/logs/fastcgi.log" 2>&1 &
FCGI=$!
nginx -c "$ROOT/nginx/nginx.conf" -g 'daemon off;' > "$ROOT/nginx/logs/nginx.log" 2>&1 &
NGINX=$!
trap 'kill $FCGI $NGINX 2>/dev/null; exit 0' INT TERM
echo "Site: http://127.0.0.1:8080/  (fastcgi-mono-server4 pid $FCGI, nginx pid $NGINX; Ctrl-C stops both)"
wait
