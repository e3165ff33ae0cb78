#!/bin/bash
# Builds TopicPicker and starts it under Mono on the X display in DISPLAY.
set -e
cd "$(dirname "$0")"
dotnet build src -v q -nologo
# Windows always has the Run key; Mono's registry, which stands for it here, needs it created.
mkdir -p "$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run"
MONO_IOMAP=all exec mono src/bin/Debug/net48/TopicPicker.exe
