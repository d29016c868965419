#!/usr/bin/env bash
# Runs the UMRN sync against the stand-ins: sets MariaDB up, builds, starts stubs/LendingApi,
# runs the program with BaseUrl and Publicurl pointing at it, then stops the stand-in.
set -e
cd "$(dirname "$0")/.."
bash stubs/setup.sh
dotnet build src -v q -nologo
dotnet build stubs/LendingApi -v q -nologo
url=http://127.0.0.1:5080/
mono stubs/LendingApi/bin/Debug/net48/LendingApi.exe $url &
trap "kill $!" EXIT
for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/5080) 2>/dev/null && break; sleep 0.2; done
sed -i "s#https://lending-api.example/#$url#" src/bin/Debug/net48/pl_nach_kyc_console.exe.config
mono src/bin/Debug/net48/pl_nach_kyc_console.exe < /dev/null
