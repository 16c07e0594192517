#!/bin/bash
# Starts PlanWeb on http://127.0.0.1:$PORT/ (PORT defaults to 8080): nginx in front of
# fastcgi-mono-server4, which serves site/ on a unix socket, and the SMTP host that web.config
# names, which writes mail to site/Mail (SMTP_PORT moves it, web.config's port being where the
# site sends). Ctrl-C or SIGTERM stops them all.
set -e
cd "$(dirname "$0")"
ROOT=$(pwd)
SITE=$ROOT/site
RUN=$ROOT/.run
PORT=${PORT:-8080}

# build when the assembly is missing or older than its sources
if [ ! -f "$SITE/bin/PlanWeb.dll" ] || [ -n "$(find PlanWeb.csproj DataSets.xsd *.cs DataSetsTableAdapters stubs site \( -name "*.cs" -o -name "*.csproj" -o -name "*.xsd" \) -newer "$SITE/bin/PlanWeb.dll" 2>/dev/null | head -1)" ]; then
    dotnet build PlanWeb.csproj -c Release
fi

# the database, from the schema that ships with the site
DB=$SITE/App_Data/PPlanData.db
if [ ! -f "$DB" ]; then
    if [ -f "$SITE/App_Data/PPlanData.sql" ]; then
        sqlite3 -bail "$DB" < "$SITE/App_Data/PPlanData.sql" || { rm -f "$DB"; exit 1; }
    else
        echo "warning: no $SITE/App_Data/PPlanData.sql, so no database" >&2
    fi
fi

mkdir -p "$SITE/JobRequests" "$SITE/JobDocuments" "$SITE/Mail" "$RUN"
SMTP_PORT=${SMTP_PORT:-$(sed -n 's/.*<network host="127.0.0.1" port="\([0-9]*\)".*/\1/p' "$SITE/web.config")}

for port in "$PORT" "$SMTP_PORT"; do
    if (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then
        echo "port $port on 127.0.0.1 is in use" >&2
        exit 1
    fi
done

SOCKET=$RUN/fastcgi.sock
rm -f "$SOCKET"
USER_LINE=
[ "$(id -u)" = 0 ] && USER_LINE="user root;"
sed -e "s|@USER@|$USER_LINE|" -e "s|@RUN@|$RUN|g" -e "s|@PORT@|$PORT|g" \
    -e "s|@SITE@|$SITE|g" -e "s|@SOCKET@|$SOCKET|g" conf/nginx.conf > "$RUN/nginx.conf"

PIDS=
stop() {
    trap - INT TERM EXIT
    [ -n "$PIDS" ] && kill $PIDS 2>/dev/null
    wait
    rm -f "$SOCKET"
}
trap stop EXIT
trap 'exit 0' INT TERM
running() {
    for pid in $PIDS; do
        kill -0 "$pid" 2>/dev/null || return 1
    done
}

python3 -W ignore conf/smtp-pickup.py 127.0.0.1 "$SMTP_PORT" "$SITE/Mail" > "$RUN/smtp.log" 2>&1 &
PIDS="$PIDS $!"

export MONO_IOMAP=all
fastcgi-mono-server4 --applications="/:$SITE" --socket="unix:$SOCKET" \
    --logfile="$RUN/fastcgi-mono.log" --loglevels=Standard > "$RUN/fastcgi-mono.out" 2>&1 &
PIDS="$PIDS $!"
for i in $(seq 50); do
    if [ -S "$SOCKET" ] || ! running; then break; fi
    sleep 0.2
done

nginx -p "$RUN" -c "$RUN/nginx.conf" &
PIDS="$PIDS $!"
sleep 0.5
if ! running; then
    echo "PlanWeb did not start; see the logs in $RUN" >&2
    exit 1
fi

echo "PlanWeb is at http://127.0.0.1:$PORT/ (Ctrl-C stops it; logs in .run/)"
wait -n || true
echo "a server stopped; see the logs in $RUN" >&2
exit 1
