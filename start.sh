#!/usr/bin/env bash
# Builds the screen, creates its database when it is missing and serves it with
# fastcgi-mono-server4 behind nginx at http://127.0.0.1:${PORT:-8080}/UID02123A.aspx?ZZLiveBlock=DEMO
# until it is stopped (Ctrl-C).
set -euo pipefail
cd "$(dirname "$0")"
root=$(pwd)
port=${PORT:-8080}
fcgi=${FCGI_PORT:-9123}

dotnet build src -nologo -v q
db=src/App_Data/Ixlelin.db
if [ ! -f "$db" ]; then
  sqlite3 "$db" < stubs/Ixlelin.sql
  sqlite3 "$db" < src/App_Data/UID02123A.sql
fi

run=$(mktemp -d)
cat > "$run/nginx.conf" <<EOF
pid $run/nginx.pid;
error_log $run/nginx-error.log;
daemon off;
events {}
http {
  access_log $run/nginx-access.log;
  client_body_temp_path $run/body;
  fastcgi_temp_path $run/fastcgi;
  server {
    listen 127.0.0.1:$port;
    root $root/src;
    location / {
      return 404;
    }
    location ~ \.aspx\$ {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$fcgi;
    }
  }
}
EOF
fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:$fcgi > "$run/fastcgi.log" 2>&1 &
server=$!
nginx -c "$run/nginx.conf" -p "$run" &
web=$!
trap 'kill $server $web 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
echo "Serving http://127.0.0.1:$port/UID02123A.aspx?ZZLiveBlock=DEMO (logs in $run; Ctrl-C stops)"
wait
