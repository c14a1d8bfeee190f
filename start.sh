#!/usr/bin/env bash
# Starts the app: the local news server (stubs/NewsServer) on 127.0.0.1 and, through the stand-in Android
# launcher (stubs/Launcher), the app's launcher activity. The user's actions are read from standard input.
set -euo pipefail
cd "$(dirname "$0")"
port="${NEWS_PORT:-5080}"
dotnet build stubs/NewsServer/NewsServer.csproj -v q -nologo >&2
dotnet build stubs/Launcher/Launcher.csproj -v q -nologo >&2

# The device's private storage: the personal folder ($HOME/Documents) holds the settings file and the offline store.
device="$PWD/.device"
mkdir -p "$device/Documents"
# The setting the app reads at start (serverConfigModel.txt): its news server is the local one.
python3 - "$device/Documents/serverConfigModel.txt" "http://127.0.0.1:$port/" <<'PY'
import json, os, sys
path, server = sys.argv[1], sys.argv[2]
config = json.load(open(path)) if os.path.exists(path) else {}
config["APIServer"] = server
json.dump(config, open(path, "w"))
PY

dotnet stubs/NewsServer/bin/Debug/net10.0/NewsServer.dll --urls "http://127.0.0.1:$port" >"$device/news-server.log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null || true' EXIT
for _ in $(seq 100); do
  (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
  sleep 0.1
done
HOME="$device" dotnet stubs/Launcher/bin/Debug/net10.0/Launcher.dll
