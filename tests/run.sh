#!/usr/bin/env bash
# Builds the solution and runs the xunit tests under mono and Xvfb, with MariaDB on 127.0.0.1.
set -e
cd "$(dirname "$0")/.."
if ! mysqladmin ping -h 127.0.0.1 --silent 2>/dev/null; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld 2>/dev/null || true
  (mysqld_safe --bind-address=127.0.0.1 >/dev/null 2>&1 &)
  for i in $(seq 1 60); do mysqladmin ping -h 127.0.0.1 --silent 2>/dev/null && break; sleep 1; done
fi
mysql -u root <<'SQL'
CREATE DATABASE IF NOT EXISTS monitor_test;
CREATE USER IF NOT EXISTS 'monitor'@'127.0.0.1' IDENTIFIED BY 'monitor';
GRANT ALL ON monitor_test.* TO 'monitor'@'127.0.0.1';
SQL
dotnet build DeformationMonitor.slnx -c Release
out=tests/DeformationMonitor.Tests/bin/Release/net48
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
MONO_IOMAP=all xvfb-run -a mono "$runner" "$out/DeformationMonitor.Tests.dll" -noshadow -xml "$out/results.xml" | tee "$out/results.txt"
status=${PIPESTATUS[0]}
# the closing line that CI reads: "N passed, N failed"
awk -F'[:,] *' '/Total:/ { t += $2; e += $4; f += $6; s += $8 } END { print (t - e - f - s) " passed, " (e + f) " failed, " s " skipped" }' "$out/results.txt"
exit $status
