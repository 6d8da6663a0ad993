#!/bin/bash
# Starts the program with its stand-ins (see README): the tachograph on a virtual K-line (a socat
# pty pair, VuStub on one end, the program's serial port on the other) and the PC/SC card reader
# with a workshop card. The port is the PortName of Settings.ini.
set -e
cd "$(dirname "$0")"
ROOT=$PWD
make -s -C stubs
dotnet build -nologo -v q Workshop.slnx
PORT=$(sed -n 's/^PortName=//p' Workshop/Settings.ini | tr -d '\r')
socat PTY,link="$PORT",raw,echo=0 PTY,link="$PORT-vu",raw,echo=0 &
SOCAT=$!
trap 'rc=$?; kill $VU $SOCAT 2>/dev/null || true; exit $rc' EXIT
while [ ! -e "$PORT-vu" ]; do sleep 0.1; done
mono stubs/VuStub/bin/Debug/net48/VuStub.exe stubs/VuStub/vu.txt "$PORT-vu" 2>/tmp/vustub.log &
VU=$!
cd Workshop/bin/Debug/net48
MONO_IOMAP=all LD_PRELOAD=$ROOT/stubs/bin/libttyshim.so LD_LIBRARY_PATH=$ROOT/stubs/bin mono Workshop.exe
