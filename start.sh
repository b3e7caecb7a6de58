#!/usr/bin/env bash
# Builds src/bin, then starts (where not running yet) PostgreSQL with the erp database, the mail
# server (mails logged in run/mail.log), fastcgi-mono-server4 and nginx, all in the background.
set -e
cd "$(dirname "$0")"
root=$PWD
mkdir -p run
dotnet build -nologo -v q Attendance.csproj
service postgresql start >/dev/null
if [ -z "$(su postgres -c "psql -tAc \"select 1 from pg_roles where rolname='erp'\"")" ]; then
    su postgres -c "psql -qc \"create role erp login password 'erp'\" && createdb -O erp erp"
    PGPASSWORD=erp psql -q -h 127.0.0.1 -U erp erp -f db/schema.sql -f db/sample.sql
fi
if ! pgrep -f "aiosmtpd -n -l 127.0.0.1:2525" >/dev/null; then
    nohup /usr/bin/python3 -u -m aiosmtpd -n -l 127.0.0.1:2525 >>run/mail.log 2>&1 &
fi
if ! pgrep -f "fastcgi-mono-server4.*$root/src" >/dev/null; then
    nohup fastcgi-mono-server4 /applications=/:$root/src /socket=tcp:127.0.0.1:9000 >run/fastcgi.log 2>&1 &
fi
cat >run/nginx.conf <<CONF
pid $root/run/nginx.pid;
error_log $root/run/nginx.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:8080;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME $root/src\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
pgrep -f "nginx -c $root/run/nginx.conf" >/dev/null || nginx -c $root/run/nginx.conf
url=http://127.0.0.1:8080/StudentOnDutyEntryDetailsNew.aspx
# The first request compiles the page.
for i in $(seq 60); do
    curl -sf -o /dev/null -m 60 $url && break
    sleep 2
done
echo "The page: $url"
