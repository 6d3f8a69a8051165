#!/bin/bash
# Installs with apt-get what a new machine lacks to build and run the harness.
set -e
need=""
for p in mono-complete mono-fastcgi-server4 nginx-light mariadb-server openssl curl; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y $need
fi
