#!/usr/bin/env bash
# Starts SupportTool under Mono with the stand-ins from stubs/: the WMI sample machine, the proxy
# stand-in as the system proxy, and the mail stand-in with its outbox (default /tmp/supporttool-outbox).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build SupportTool.slnx -v q -nologo
bin=src/SupportTool/bin/Debug/net48
gcc -shared -fPIC -o "$bin/libmapi32.so" stubs/mapi/mapi32.c
port=${PROXY_PORT:-8888}
mono stubs/ProxyServer/bin/Debug/net48/ProxyServer.exe "$port" &
proxy=$!
trap 'kill $proxy' EXIT
export SUPPORTTOOL_WMI_FILE=${SUPPORTTOOL_WMI_FILE:-$PWD/stubs/Wmi/sample.xml}
export SUPPORTTOOL_OUTBOX=${SUPPORTTOOL_OUTBOX:-/tmp/supporttool-outbox}
export http_proxy=http://127.0.0.1:$port/
mono "$bin/SupportTool.exe"
