#!/bin/bash
# Installs what is missing, starts PostgreSQL, creates and loads the database when it is new
# (FRESH=1 loads it anew), builds site/bin and serves the site on http://127.0.0.1:8080/.
set -e
cd "$(dirname "$0")/.."
ROOT=$PWD
RUN=$ROOT/.run
bash scripts/stop.sh
if ! command -v fastcgi-mono-server4 >/dev/null || ! command -v nginx >/dev/null || ! command -v mcs >/dev/null; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-devel mono-fastcgi-server4 nginx-light
fi
# A server ended with the machine's last session leaves its pid files and socket lock, and their pid
# may be another process's again, so only an answer on the socket counts as running.
for i in $(seq 1 30); do
    pg_isready -q && break
    if ! pgrep -f "^/usr/lib/postgresql/15/bin/postgres -D" >/dev/null; then
        rm -f /var/run/postgresql/15-main.pid /var/run/postgresql/.s.PGSQL.5432.lock /var/lib/postgresql/15/main/postmaster.pid
        pg_ctlcluster 15 main start || true
    fi
    sleep 1
done
pg_isready
as_postgres() { su postgres -c "psql -qtAc \"$1\""; }
[ "$(as_postgres "SELECT 1 FROM pg_roles WHERE rolname = 'ta'")" = 1 ] || as_postgres "CREATE ROLE ta LOGIN PASSWORD 'ta'"
[ "$FRESH" = 1 ] && as_postgres "DROP DATABASE IF EXISTS tacompliance"
if [ "$(as_postgres "SELECT 1 FROM pg_database WHERE datname = 'tacompliance'")" != 1 ]; then
    as_postgres "CREATE DATABASE tacompliance OWNER ta"
    PGPASSWORD=ta psql -h 127.0.0.1 -U ta -d tacompliance -v ON_ERROR_STOP=1 -q -f db/schema.sql
fi
dotnet build -nologo -v q AttendanceSite.csproj
mkdir -p "$RUN"
nohup fastcgi-mono-server4 /applications=/:"$ROOT/site" /socket=tcp:127.0.0.1:9000 > "$RUN/mono.log" 2>&1 &
cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events {}
http {
    access_log off;
    client_body_temp_path $RUN; proxy_temp_path $RUN; fastcgi_temp_path $RUN; uwsgi_temp_path $RUN; scgi_temp_path $RUN;
    server {
        listen 127.0.0.1:8080;
        root $ROOT/site;
        location / {
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
nginx -c "$RUN/nginx.conf"
# The first request compiles the site.
for i in $(seq 1 120); do
    curl -sf -o /dev/null http://127.0.0.1:8080/index.aspx && break
    sleep 1
done
echo "The site is at http://127.0.0.1:8080/index.aspx"
