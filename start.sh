#!/usr/bin/env bash
# Installs what is missing, builds, serves the page on 127.0.0.1 until Ctrl-C; test.sh sources it.
set -e
cd "$(dirname "${BASH_SOURCE[0]}")"
WEB=$PWD/src/RevolutionWeb/POSInventory RUN=$PWD/run
URL=http://127.0.0.1:8085/POSInventory/Inventory_DailyStock.aspx
dpkg -s mono-fastcgi-server4 nginx-light mariadb-server >/dev/null 2>&1 || { apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends mono-fastcgi-server4 nginx-light mariadb-server; }
dotnet build src/RevolutionWeb/RevolutionWeb.csproj -nologo -v q
rm -rf "$RUN" && mkdir "$RUN"
mariadb-install-db --user=root --datadir="$RUN/db" --auth-root-authentication-method=normal >"$RUN/db.log" 2>&1
mariadbd --user=root --datadir="$RUN/db" --socket="$RUN/db.sock" --port=3307 --bind-address=127.0.0.1 >>"$RUN/db.log" 2>&1 &
PIDS=$!
trap 'kill $PIDS' EXIT
until mariadb -S "$RUN/db.sock" -uroot -e '' 2>/dev/null; do sleep 1; done
mariadb -S "$RUN/db.sock" -uroot <src/RevolutionWeb/POSInventory.sql
fastcgi-mono-server4 /applications=/:"$WEB"/ /socket=tcp:127.0.0.1:9085 >"$RUN/mono.log" 2>&1 &
PIDS="$PIDS $!"
cat >"$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:8085;
        location / { root $WEB; fastcgi_pass 127.0.0.1:9085; include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO ""; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; }
    }
}
CONF
nginx -c "$RUN/nginx.conf" -g 'daemon off;' &
PIDS="$PIDS $!"
curl -sfo /dev/null -m 300 --retry 60 --retry-all-errors --retry-delay 2 "$URL?StaffID=1&StaffRoleID=1&LangID=2"
echo "Open $URL?StaffID=1&StaffRoleID=1&LangID=2"
[ "${BASH_SOURCE[0]}" != "$0" ] || wait
