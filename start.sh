#!/bin/bash
# Builds TopicPicker and starts it under Mono on the X display in DISPLAY, beside the Twitter sign-in stand-in.
set -e
cd "$(dirname "$0")"
dotnet build src -v q -nologo
# Windows always has the Run key; Mono's registry, which stands for it here, needs it created.
mkdir -p "$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run"
# Twitter's sign-in cannot be reached here: start its stand-in and point the program's settings at it
# (the stand-in checks no signature, so any consumer key and secret will do).
PORT=${TWITTER_STUB_PORT:-18790}
python3 stubs/twitter_oauth.py "$PORT" &
STUB=$!
trap 'kill $STUB' EXIT
sed -i -e "s#\"TwitterApiUrl\" value=\"[^\"]*\"#\"TwitterApiUrl\" value=\"http://127.0.0.1:$PORT\"#" \
	-e 's#"\(Consumer[A-Za-z]*\)" value=""#"\1" value="stand-in"#' src/bin/Debug/net48/TopicPicker.exe.config
MONO_IOMAP=all mono src/bin/Debug/net48/TopicPicker.exe
