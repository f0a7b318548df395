#!/usr/bin/env bash
# Starts the program under Mono with the four device stand-ins; its arguments (-log) go to the
# program. The stand-ins end with the program.
set -e
cd "$(dirname "$0")"
root=$PWD
gcc -shared -fPIC -o stubs/ptyserial.so stubs/ptyserial.c -ldl
dotnet build src/PRS.csproj -nologo -v q
mkdir -p received
trap 'kill $(jobs -p) 2>/dev/null' EXIT
python3 stubs/device.py gsm /dev/ttyUSB0 &
python3 stubs/device.py nrt /dev/ttyUSB1 --dir received &
python3 stubs/device.py prg /dev/ttyUSB2 &
python3 stubs/device.py xmodem /dev/ttyUSB3 --out received/firmware.bin &
sleep 1
cd src/bin/Debug/net48
LD_PRELOAD="$root/stubs/ptyserial.so" mono PRS.exe "$@"
