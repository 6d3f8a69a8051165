#!/bin/bash
# Starts the servers the jobs use, each in the background with its pid in .run/: MariaDB with the
# test database, PerfServer under nginx + fastcgi-mono-server4 (http 80, https 443) and
# CustomRemotingHost. Build first (dotnet build PerfHarness.sln).
set -e
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
mkdir -p "$RUN"

wait_for() { # seconds command...
  local n=$1; shift
  for _ in $(seq "$n"); do "$@" >/dev/null 2>&1 && return 0; sleep 1; done
  echo "not up: $*" >&2; return 1
}

# MariaDB, loaded with the schema and seed data.
if ! mariadb-admin ping >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  [ -d /var/lib/mysql/mysql ] || mariadb-install-db --user=mysql >/dev/null
  mariadbd --user=mysql >"$RUN/mariadb.log" 2>&1 &
  echo $! > "$RUN/mariadb.pid"
  wait_for 30 mariadb-admin ping
fi
mariadb < 007_ServerImplementation/src/perftest.sql

# A self-signed certificate for localhost, trusted by Mono.
openssl req -x509 -newkey rsa:2048 -nodes -days 30 -subj /CN=localhost \
  -addext subjectAltName=DNS:localhost -keyout "$RUN/key.pem" -out "$RUN/cert.pem" 2>/dev/null
# Mono's BTLS store names a certificate by its subject's hash: one made before is dropped first.
rm -f ~/.config/.mono/new-certs/Trust/"$(openssl x509 -noout -subject_hash -in "$RUN/cert.pem")".0
cert-sync --user "$RUN/cert.pem" >/dev/null

# PerfServer: fastcgi-mono-server4 serves the folder 006_PerfServer at /PerfServer behind nginx.
fastcgi-mono-server4 /applications=/PerfServer:"$ROOT/006_PerfServer" /socket=tcp:127.0.0.1:9000 \
  >"$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events {}
http {
  access_log off;
  server {
    listen 80;
    listen 443 ssl;
    server_name localhost;
    ssl_certificate $RUN/cert.pem;
    ssl_certificate_key $RUN/key.pem;
    location /PerfServer/ {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME $ROOT/006_PerfServer\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
CONF
nginx -c "$RUN/nginx.conf"

# CustomRemotingHost, kept running by an open standard input.
(cd 005_CustomRemotingHost/bin && exec mono CustomRemotingHost.exe < <(tail -f /dev/null) >"$RUN/remotinghost.log" 2>&1) &
echo $! > "$RUN/remotinghost.pid"

wait_for 60 curl -sf http://localhost/PerfServer/TestService.asmx
wait_for 30 bash -c "exec 3<>/dev/tcp/127.0.0.1/8085"
echo "servers started"
