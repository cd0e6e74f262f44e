#!/bin/bash
# Builds, starts or tests the site.
#   ./run.sh build   build everything (.NET SDK, net48) and copy jQuery from npm into site/js
#   ./run.sh start   start the stand-in SQL Server, mono-fastcgi-server4 and nginx on 127.0.0.1 (foreground)
#   ./run.sh test    build, then run the end-to-end tests (they start the site on free ports)
# Ports and files: HTTP_PORT (8080), FCGI_PORT (9000), SQL_PORT (14330), RUN_DIR (.run), DB (RUN_DIR/crm.db)
set -e
cd "$(dirname "$0")"
ROOT=$PWD

build() {
    dotnet build Project.slnx -nologo -v q -clp:ErrorsOnly
    [ -f node_modules/jquery/dist/jquery.min.js ] || npm install --no-audit --no-fund --silent
    cp node_modules/jquery/dist/jquery.min.js site/js/jquery.js
}

start() {
    HTTP_PORT=${HTTP_PORT:-8080}; FCGI_PORT=${FCGI_PORT:-9000}; SQL_PORT=${SQL_PORT:-14330}
    RUN_DIR=${RUN_DIR:-$ROOT/.run}; DB=${DB:-$RUN_DIR/crm.db}; SITE=$RUN_DIR/site
    # The site runs from a tree of links into site/, so that each run has its own App_Data and upload folders.
    mkdir -p "$RUN_DIR/tmp" "$SITE"
    find "$SITE" -type l -delete
    cp -rs "$ROOT/site/." "$SITE/"
    mkdir -p "$SITE/App_Data" "$SITE/ProjectCode" "$SITE/ProjectAccessory"
    trap 'kill $(jobs -p) 2>/dev/null' EXIT
    echo "<connectionStrings><add name=\"ConnStr\" connectionString=\"Data Source=127.0.0.1,$SQL_PORT;Initial Catalog=crm;User ID=sa;Password=sa;Pooling=true\" providerName=\"System.Data.SqlClient\" /></connectionStrings>" > "$SITE/App_Data/ConnStr.config"
    dotnet stubs/SqlServerStandIn/bin/Debug/net10.0/SqlServerStandIn.dll --port "$SQL_PORT" --db "$DB" \
        --schema DataOper/sql/schema.sql --schema DataOper/sql/schema_project.sql > "$RUN_DIR/sql.log" 2>&1 &
    for i in $(seq 100); do grep -q ready "$RUN_DIR/sql.log" && break; sleep 0.2; done
    fastcgi-mono-server4 --applications=/:"$SITE" --socket=tcp:127.0.0.1:$FCGI_PORT > "$RUN_DIR/fastcgi.log" 2>&1 &
    sed -e "s#@RUN_DIR@#$RUN_DIR#g" -e "s#@HTTP_PORT@#$HTTP_PORT#g" -e "s#@FCGI_PORT@#$FCGI_PORT#g" \
        -e "s#@SITE@#$SITE#g" nginx.conf > "$RUN_DIR/nginx.conf"
    nginx -c "$RUN_DIR/nginx.conf" &
    echo "Site: http://127.0.0.1:$HTTP_PORT/Default.aspx  (administrator: admin / admin)"
    wait
}

case "$1" in
    build) build ;;
    start) start ;;
    test) build; python3 -m pytest -q tests ;;
    *) echo "usage: $0 build|start|test"; exit 2 ;;
esac
