#!/usr/bin/env bash
# Builds and starts everything (start.sh), loads the tests' own rows, runs the tests on the page.
set -e
cd "$(dirname "$0")"
./start.sh
PGPASSWORD=erp psql -q -h 127.0.0.1 -U erp erp -f tests/data.sql
MAIL_LOG=$PWD/run/mail.log dotnet test tests
