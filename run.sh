#!/usr/bin/env bash
# PresenceBoard: build, start what the program needs on this machine, run the tests.
#   bash run.sh build | test
set -e
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
NUGET=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
XUNIT=$NUGET/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe

build() {
	dotnet build PresenceBoard.sln -nologo -v q
}

run_tests() {
	mono "$XUNIT" tests/bin/Debug/net48/PresenceBoard.Tests.dll -parallel none
}

case "$1" in
	build) build ;;
	test) build; run_tests ;;
	*) echo "usage: bash run.sh build|test" >&2; exit 2 ;;
esac
