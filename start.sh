#!/usr/bin/env bash
# Starts the program on this machine: the server stand-in (stubs/Server) in the background, then the app on the
# phone stand-in (stubs/AndroidHost) in the foreground, trusting the server's certificate. The server stops with the app.
set -e -m
cd "$(dirname "$0")"
log=$(mktemp)
dotnet run --project stubs/Server >"$log" 2>&1 &
server=$!
trap 'kill -- -$server 2>/dev/null; rm -f "$log"' EXIT
until grep -q '^listening' "$log"; do
  if ! kill -0 $server 2>/dev/null; then cat "$log"; exit 1; fi
  sleep 1
done
grep '^listening' "$log"
cert=$(sed -n 's/^listening .* cert \(.*\) data .*/\1/p' "$log")
SSL_CERT_DIR=$(dirname "$cert") dotnet run --project stubs/AndroidHost
