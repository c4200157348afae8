#!/bin/sh
# ./run.sh test: install what is missing, build, load a fresh database, start the site, run the tests, stop.
# ./run.sh start: the same, but leaves the site running at http://127.0.0.1:$PORT/ instead of testing.
set -e
cd "$(dirname "$0")"
ROOT=$(pwd) PORT=${PORT:-8080} FCGI=${FCGI:-9000} T=${TMPDIR:-/tmp}/cuahangonline
PACKAGES="mono-complete mono-fastcgi-server4 nginx-light mariadb-server python3-pytest python3-requests"
dpkg -s $PACKAGES >/dev/null 2>&1 || { apt-get update -qq; DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $PACKAGES; }
dotnet build src/CuaHangOnline.csproj -nologo -v q
service mariadb start >/dev/null
# accent-sensitive and case-insensitive, as SQL Server compares by default
mysql -e "DROP DATABASE IF EXISTS cuahangonline; CREATE DATABASE cuahangonline CHARACTER SET utf8mb4 COLLATE utf8mb4_uca1400_as_ci;
  CREATE USER IF NOT EXISTS cuahang@localhost IDENTIFIED BY 'cuahang'; GRANT ALL ON cuahangonline.* TO cuahang@localhost;"
mysql cuahangonline < src/App_Data/CuaHangOnline.sql

mkdir -p $T
stop() { kill $(cat $T/mono.pid $T/nginx.pid 2>/dev/null) 2>/dev/null && sleep 1 || true; }
stop  # a site left running by ./run.sh start
cat > $T/nginx.conf <<CONF
daemon off; pid $T/nginx.pid; error_log $T/error.log;
events {}
http {
  access_log off; client_body_temp_path $T/body; fastcgi_temp_path $T/fastcgi;
  proxy_temp_path $T/proxy; uwsgi_temp_path $T/uwsgi; scgi_temp_path $T/scgi;
  server {
    listen 127.0.0.1:$PORT; root $ROOT/src;
    location / {
      include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_pass 127.0.0.1:$FCGI;
    }
  }
}
CONF
setsid fastcgi-mono-server4 /applications=/:$ROOT/src /socket=tcp:127.0.0.1:$FCGI > $T/mono.log 2>&1 &
echo $! > $T/mono.pid
setsid nginx -c $T/nginx.conf > $T/nginx.log 2>&1 &
for i in $(seq 120); do curl -sf -o /dev/null http://127.0.0.1:$PORT/ && break; sleep 2; done

if [ "$1" = start ]; then
  echo "CuaHangOnline runs at http://127.0.0.1:$PORT/ (stop: kill \$(cat $T/mono.pid $T/nginx.pid))"
else
  trap stop EXIT
  SITE=http://127.0.0.1:$PORT /usr/bin/python3 -m pytest -q tests
fi
