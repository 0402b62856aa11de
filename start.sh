#!/usr/bin/env bash
# 启动后台：MariaDB、建库建表、编译 EvreTix、fastcgi-mono-server4 与 nginx。重复运行无害。
set -e
cd "$(dirname "$0")"
ROOT=$(pwd)
mkdir -p logs

if ! mysqladmin ping >/dev/null 2>&1; then
    [ -d /var/lib/mysql/mysql ] || mysql_install_db --user=mysql >/dev/null
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    (mysqld_safe --user=mysql >logs/mariadb.log 2>&1 &)
    for i in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mysql -uroot <<'SQL'
CREATE DATABASE IF NOT EXISTS evretix CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'evretix'@'localhost' IDENTIFIED BY 'evretix';
CREATE USER IF NOT EXISTS 'evretix'@'127.0.0.1' IDENTIFIED BY 'evretix';
GRANT ALL ON evretix.* TO 'evretix'@'localhost';
GRANT ALL ON evretix.* TO 'evretix'@'127.0.0.1';
SQL
mysql -uroot evretix < src/App_Data/schema.sql

dotnet build EvreTix/EvreTix.csproj -nologo -v q

if ! pgrep -f fastcgi-mono-server4 >/dev/null; then
    (nohup fastcgi-mono-server4 /applications=/:"$ROOT"/src/ /socket=tcp:127.0.0.1:9000 >logs/fastcgi.log 2>&1 &)
fi
if ! pgrep -f "nginx: master" >/dev/null; then
    nginx -p "$ROOT" -c nginx.conf
fi
for i in $(seq 120); do
    curl -sf -o /dev/null http://127.0.0.1:8080/Login.aspx && break
    sleep 1
done
curl -sf -o /dev/null http://127.0.0.1:8080/Login.aspx
echo "EvreTix 后台: http://127.0.0.1:8080/Login.aspx"
