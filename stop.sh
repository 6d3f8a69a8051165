#!/bin/bash
# Stops the servers that start.sh started, each by its own pid.
cd "$(dirname "$0")/.run" 2>/dev/null || exit 0
for name in remotinghost nginx fastcgi mariadb; do
  [ -f $name.pid ] && kill "$(cat $name.pid)" 2>/dev/null
  rm -f $name.pid
done
exit 0
