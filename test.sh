#!/usr/bin/env bash
# 启动后台，再对运行中的站点跑 tests/EvreTix.Tests
set -e
cd "$(dirname "$0")"
./start.sh
dotnet test tests/EvreTix.Tests
