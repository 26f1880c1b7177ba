#!/bin/bash
# Stops the nginx and fastcgi-mono-server4 that start.sh started.
cd "$(dirname "$0")/.."
[ -f .run/nginx.pid ] && nginx -c "$PWD/.run/nginx.conf" -s stop 2>/dev/null
pkill -f "fastcgi-mono-server4.exe /applications=/:$PWD/site"
for i in $(seq 1 20); do
    ss -ltn | grep -q '127.0.0.1:\(8080\|9000\) ' || break
    sleep 0.5
done
true
