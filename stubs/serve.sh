#!/usr/bin/env bash
# Stand-in host run (not part of this project): serves a built site folder with Mono's ASP.NET
# (fastcgi-mono-server4) behind nginx, both on 127.0.0.1, in the foreground.
# Usage: stubs/serve.sh [PORT] [SITE_DIR]   (defaults: 8080 and the repo's site/; FastCGI on PORT+1)
set -eu
here=$(cd "$(dirname "$0")" && pwd)
port=${1:-8080}
fcgi_port=$((port + 1))
site=$(cd "${2:-$here/../site}" && pwd)
tmp=$(mktemp -d)
chmod 755 "$tmp"
sed -e "s#@PORT@#$port#g; s#@FCGI_PORT@#$fcgi_port#g; s#@SITE@#$site#g; s#@TMP@#$tmp#g" "$here/nginx.conf" > "$tmp/nginx.conf"
fastcgi-mono-server4 /applications=/:"$site"/ /socket=tcp:127.0.0.1:$fcgi_port &
fcgi_pid=$!
trap 'kill $fcgi_pid 2>/dev/null; rm -rf "$tmp"' EXIT
echo "Serving $site at http://127.0.0.1:$port/"
nginx -c "$tmp/nginx.conf"
