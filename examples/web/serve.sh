#!/usr/bin/env bash
# Serves the web apps below this folder, each at /<folder>/, on http://127.0.0.1:8080:
# fastcgi-mono-server4 on 127.0.0.1:9000 behind nginx. Builds what they need into their bin/,
# then (re)starts both servers in the background and returns once they answer.
# "serve.sh stop" stops them. Extra app folders may be given; they are served at /<folder>/ too.
set -e
here=$(cd "$(dirname "$0")" && pwd)
run=/tmp/phantomdb-web
stop() {
    [ -f $run/nginx.pid ] && kill "$(cat $run/nginx.pid)" 2>/dev/null || true
    [ -f $run/fastcgi.pid ] && kill "$(cat $run/fastcgi.pid)" 2>/dev/null || true
    rm -f $run/*.pid
}
stop
[ "$1" = stop ] && exit 0
mkdir -p $run
for p in PhantomDb.Mysql PhantomDb.Config.Web; do dotnet build -v q "$here/../../$p" -o "$here/ConfigWeb/bin" >/dev/null; done
for p in PhantomDb.Mysql PhantomDb.MVC; do dotnet build -v q "$here/../../$p" -o "$here/Mvc/bin" >/dev/null; done
apps=
for d in "$here/ConfigWeb" "$here/Mvc" "$@"; do
    d=$(cd "$d" && pwd)
    apps="$apps${apps:+,}/$(basename "$d"):$d"
done
fastcgi-mono-server4 /applications=$apps /socket=tcp:127.0.0.1:9000 >$run/fastcgi.log 2>&1 &
echo $! > $run/fastcgi.pid
cat > $run/nginx.conf <<CONF
daemon on;
pid $run/nginx.pid;
error_log $run/nginx.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:8080;
        root $here;
        location / {
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
nginx -c $run/nginx.conf -p $run
for i in $(seq 60); do
    (echo > /dev/tcp/127.0.0.1/9000) 2>/dev/null && break
    sleep 1
done
echo "Serving http://127.0.0.1:8080/ConfigWeb/books.ashx and http://127.0.0.1:8080/Mvc/books.ashx"
