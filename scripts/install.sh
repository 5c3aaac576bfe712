#!/usr/bin/env bash
# Installs what the back end needs and the machine lacks: Mono with ASP.NET (MVC 3 for the home page),
# mono-fastcgi-server4, nginx and PostgreSQL, from Debian's packages. The .NET SDK builds it and runs the tests.
set -euo pipefail
need=()
command -v fastcgi-mono-server4 >/dev/null || need+=(mono-fastcgi-server4)
[ -f /usr/lib/mono/4.5/System.Web.Mvc.dll ] || need+=(libmono-system-web-mvc3.0-cil)
command -v nginx >/dev/null || need+=(nginx-light)
command -v pg_ctlcluster >/dev/null || need+=(postgresql)
command -v curl >/dev/null || need+=(curl)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends "${need[@]}"
fi
