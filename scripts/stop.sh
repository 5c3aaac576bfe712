#!/usr/bin/env bash
# Ends what scripts/start.sh started, by the pid files it wrote in .run/.
top=$(cd "$(dirname "$0")/.." && pwd)
for name in nginx fastcgi postgres; do
  pidfile=$top/.run/$name.pid
  [ -f "$pidfile" ] || continue
  pid=$(cat "$pidfile")
  if [ "$name" = postgres ]; then kill -INT "$pid" 2>/dev/null; else kill "$pid" 2>/dev/null; fi
  while kill -0 "$pid" 2>/dev/null; do sleep 0.2; done
  rm -f "$pidfile"
done
