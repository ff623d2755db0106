#!/usr/bin/env bash
# PresenceBoard: build, start what the program needs on this machine, run the tests.
#   bash run.sh build    build everything
#   bash run.sh test     build, start the stand-ins on a fresh database, install it, run the tests, stop
#   bash run.sh start    build, start the stand-ins, install or upgrade the database, start the site on
#                        http://127.0.0.1:8080/ and leave them running
#   bash run.sh manager  start the same and open the Manager (005) on the X display (Xvfb when none)
#   bash run.sh stop     stop what start left running
set -e
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
NUGET=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
XUNIT=$NUGET/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
SQL_PORT=${PB_SQL_PORT:-1433}
export NTLM_USER_FILE=$ROOT/stubs/SqlServer/ntlm_users
# the program assumes Japan time (Exchange free/busy slots are counted from local midnight)
export TZ=Asia/Tokyo

build() {
	dotnet build PresenceBoard.sln -nologo -v q
}

wait_port() {
	for i in $(seq 1 100); do
		(exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
		sleep 0.2
	done
	echo "nothing answers on port $1" >&2
	return 1
}

# starts a program in the background, its pid kept under .run/ for stop
spawn() {
	local name=$1
	shift
	"$@" > "$RUN/$name.log" 2>&1 &
	echo $! > "$RUN/$name.pid"
}

stop() {
	for f in "$RUN"/*.pid; do
		[ -e "$f" ] || continue
		kill "$(cat "$f")" 2>/dev/null || true
		rm -f "$f"
	done
	sleep 1
}

start_database() {
	mkdir -p "$RUN"
	if [ ! -d "$RUN/mysql" ]; then
		mariadb-install-db --no-defaults --datadir="$RUN/mysql" --user=root \
			--auth-root-authentication-method=normal --skip-test-db > "$RUN/mariadb-install.log" 2>&1
	fi
	spawn mariadb mariadbd --no-defaults --datadir="$RUN/mysql" --user=root --socket="$RUN/mysql.sock" \
		--skip-networking --pid-file="$RUN/mysql/mariadbd.pid" --lower-case-table-names=1 \
		--character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci
	for i in $(seq 1 100); do [ -S "$RUN/mysql.sock" ] && break; sleep 0.2; done
	spawn sqlserver dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServerStandIn.dll \
		--address 127.0.0.1 --port "$SQL_PORT" --mariadb "Server=$RUN/mysql.sock;Protocol=Unix;User ID=root"
	wait_port "$SQL_PORT"
}

# the database is installed by the project's own installer, run by the installutil stand-in
install_database() {
	local newcreate=1
	[ -d "$RUN/mysql/presenceboard" ] && newcreate=0
	mono stubs/installutil/bin/Debug/net48/installutil.exe /svname=127.0.0.1,$SQL_PORT \
		/newcreate=$newcreate /validmsg=1 001_DBInstaller/bin/Debug/net48/DBInstaller.dll
}

# IIS stand-in: nginx (basic auth) in front of fastcgi-mono-server4, site on 127.0.0.1:8080
start_site() {
	spawn fastcgi env XDG_CONFIG_HOME="$RUN/config" fastcgi-mono-server4 /applications=/:"$ROOT/004_PresenceBoardUI/src" /socket=tcp:127.0.0.1:9000
	wait_port 9000
	spawn nginx nginx -p "$ROOT/" -c stubs/iis/nginx.conf
	wait_port 8080
}

# Exchange stand-in on https://127.0.0.1:8081, reading a copy of the sample calendar; its
# self-signed certificate goes into the Mono trust store of the site (XDG_CONFIG_HOME=.run/config)
start_exchange() {
	cp stubs/Exchange/calendar.txt "$RUN/exchange-calendar.txt"
	openssl req -x509 -newkey rsa:2048 -nodes -subj /CN=127.0.0.1 -addext subjectAltName=IP:127.0.0.1 -days 30 \
		-keyout "$RUN/exchange-key.pem" -out "$RUN/exchange-cert.pem" 2> "$RUN/openssl.log"
	rm -rf "$RUN/config"
	XDG_CONFIG_HOME="$RUN/config" cert-sync --quiet --user "$RUN/exchange-cert.pem"
	spawn exchange python3 stubs/Exchange/exchange.py --address 127.0.0.1 --port 8081 --calendar "$RUN/exchange-calendar.txt" \
		--cert "$RUN/exchange-cert.pem" --key "$RUN/exchange-key.pem"
	wait_port 8081
}

# Active Directory stand-in: OpenLDAP slapd on 127.0.0.1:3890 with the entries of stubs/ldap/seed.ldif
start_ldap() {
	rm -rf "$RUN/ldap"
	mkdir -p "$RUN/ldap"
	slapadd -f stubs/ldap/slapd.conf -l stubs/ldap/seed.ldif > "$RUN/slapadd.log" 2>&1
	spawn slapd slapd -f stubs/ldap/slapd.conf -h ldap://127.0.0.1:3890/ -d 0
	wait_port 3890
}

# SMTP stand-in on 127.0.0.1:25: every mail is kept in the Maildir .run/mail
start_smtp() {
	spawn smtp /usr/bin/python3 stubs/smtp/smtp.py 127.0.0.1 25 "$RUN/mail"
	wait_port 25
}

# an X display for the Manager's windows
start_display() {
	if [ -z "$DISPLAY" ]; then
		spawn xvfb Xvfb :42 -screen 0 1280x1024x24
		export DISPLAY=:42
		sleep 1
	fi
}

start() {
	stop
	start_database
	install_database
	start_exchange
	start_site
	start_ldap
	start_smtp
}

# the Manager builds paths with "\\"; Help → ヒント opens PBToolHelp.chm in xchm
export MONO_IOMAP=all
export MONO_HELP_VIEWER=xchm

run_tests() {
	start_display
	mono "$XUNIT" tests/bin/Debug/net48/PresenceBoard.Tests.dll -parallel none
}

case "$1" in
	build) build ;;
	test)
		build
		stop
		rm -rf "$RUN/mysql"
		trap stop EXIT
		start
		run_tests
		;;
	start) build; start ;;
	manager)
		build
		start
		start_display
		(cd 005_PresenceBoardManager/bin/Debug/net48 && mono PresenceBoardManager.exe)
		;;
	stop) stop ;;
	*) echo "usage: bash run.sh build|test|start|manager|stop" >&2; exit 2 ;;
esac
