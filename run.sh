#!/usr/bin/env bash
# Builds the program, starts the AD stand-in and the SMTP server, then the program on $DISPLAY.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/FreeADAccountManager.csproj -v q -nologo
bash stubs/start-services.sh
exec mono src/bin/Debug/net48/FreeADAccountManager.exe
