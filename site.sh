#!/usr/bin/env bash
# ./site.sh start: installs what the site needs, builds it and serves it at http://127.0.0.1:8080/
# ./site.sh test: the same, then runs the tests against the running site
set -e
cd "$(dirname "$0")"
site=$PWD/src/MvcApplication1
run=/tmp/bank-site
export DEBIAN_FRONTEND=noninteractive
apt-get update -q >/dev/null
apt-get install -y -q postgresql nginx-light mono-fastcgi-server4 mono-devel libmono-microsoft-web-infrastructure1.0-cil >/dev/null
npm install -s --prefix "$site" --no-save --no-package-lock jquery@3 jquery-validation@1 jquery-validation-unobtrusive@4
dotnet build -v q "$site"

service postgresql start
if ! su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname='bank'\"" | grep -q 1; then
    su postgres -c "psql -qc \"CREATE ROLE bank LOGIN PASSWORD 'bank'\" && createdb -O bank bank"
fi

while pkill -f fastcgi-mono-server4; do sleep 1; done
[ -f $run/nginx.pid ] && kill "$(cat $run/nginx.pid)" 2>/dev/null || true
mkdir -p $run
cat > $run/nginx.conf <<CONF
pid $run/nginx.pid;
error_log $run/nginx.log;
events {}
http {
    access_log off;
    client_body_temp_path $run;
    server {
        listen 127.0.0.1:8080;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME $site\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
nohup fastcgi-mono-server4 --applications=/:"$site" --socket=tcp:127.0.0.1:9000 > $run/fastcgi.log 2>&1 &
nginx -c $run/nginx.conf
for i in $(seq 60); do curl -sf -o /dev/null http://127.0.0.1:8080/ && break; sleep 2; done
echo "The site is at http://127.0.0.1:8080/"

if [ "$1" = test ]; then
    dotnet test tests
fi
