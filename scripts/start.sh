#!/usr/bin/env bash
# Starts the back end on http://127.0.0.1:${PORT:-8080}/ : PostgreSQL (the database calnenix and db/schema.sql
# when new; "start.sh fresh" makes it anew), the build, mono-fastcgi-server4 on 127.0.0.1:${FCGI_PORT:-9081}
# and nginx in front of it. Pid files and logs go to .run/; scripts/stop.sh ends what this started.
set -euo pipefail
top=$(cd "$(dirname "$0")/.." && pwd)
run=$top/.run
port=${PORT:-8080}
fcgi=${FCGI_PORT:-9081}
mkdir -p "$run"
bash "$top/scripts/stop.sh"
as_postgres() { (cd / && runuser -u postgres -- "$@"); }

ver=$(ls /usr/lib/postgresql | sort -n | tail -1)
if ! pg_ctlcluster "$ver" main status >/dev/null 2>&1; then
  pg_ctlcluster "$ver" main start
  head -1 "/var/run/postgresql/$ver-main.pid" > "$run/postgres.pid"
fi
if [ "${1:-}" = fresh ]; then
  as_postgres dropdb --if-exists calnenix
fi
if [ -z "$(as_postgres psql -tAc "select 1 from pg_database where datname = 'calnenix'")" ]; then
  [ -n "$(as_postgres psql -tAc "select 1 from pg_roles where rolname = 'calnenix'")" ] ||
    as_postgres psql -qc "create role calnenix login password 'calnenix'"
  as_postgres createdb -O calnenix calnenix
  PGPASSWORD=calnenix psql -q -h 127.0.0.1 -U calnenix -d calnenix -v ON_ERROR_STOP=1 -f "$top/db/schema.sql"
fi

dotnet build "$top/src/calnenix.csproj" -nologo -v q

fastcgi-mono-server4 /applications=/:"$top/src" /socket=tcp:127.0.0.1:$fcgi > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"

cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$port;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME $top/src\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$fcgi;
        }
    }
}
CONF
nginx -c "$run/nginx.conf"

# The first request compiles the application for some seconds.
for _ in $(seq 120); do
  curl -sf -o /dev/null "http://127.0.0.1:$port/" && { echo "calnenix answers on http://127.0.0.1:$port/"; exit 0; }
  sleep 1
done
echo "calnenix did not answer on http://127.0.0.1:$port/; see $run/fastcgi.log" >&2
exit 1
