#!/usr/bin/env bash
# Builds the site, then serves src/ on http://127.0.0.1:$PORT/ (default 8080) with Mono's FastCGI
# server behind nginx, in the foreground until stopped. FCGI_PORT (default 9000) is the port between them.
set -euo pipefail
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
dotnet build src/MarketWatch.csproj -nologo -v q
RUN_DIR=$(mktemp -d)
cat > "$RUN_DIR/nginx.conf" <<CONF
daemon off;
pid $RUN_DIR/nginx.pid;
error_log stderr;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$PORT;
        root $PWD/src;
        location = / { return 302 /MarketWatch.aspx; }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:"$FCGI_PORT" &
trap 'kill $! 2>/dev/null; rm -rf "$RUN_DIR"' EXIT
nginx -c "$RUN_DIR/nginx.conf"
