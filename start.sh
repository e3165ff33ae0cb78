#!/bin/bash
# Builds TopicPicker and starts it under Mono on the X display in DISPLAY.
set -e
cd "$(dirname "$0")"
dotnet build src -v q -nologo
exec mono src/bin/Debug/net48/TopicPicker.exe
