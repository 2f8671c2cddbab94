#!/usr/bin/env bash
# Firebird for TALVAVEL1 (Debian's firebird3.0-server): starts the server when it is not running and sets the SYSDBA
# password that the program's configuration names. Given the program's folder, it also registers the alias
# TALVAVEL1db -> <folder>/Data/DBGZCT1.FDB and creates that database from Data/schema.sql when it is missing
# (on Windows the installer and Program.changeAlias do this).
set -eu
here=$(cd "$(dirname "$0")" && pwd)
exe_dir=${1:-}
config="$here/App.config"
[ -n "$exe_dir" ] && [ -f "$exe_dir/TALVAVEL1.exe.config" ] && config="$exe_dir/TALVAVEL1.exe.config"
password=$(grep -o 'Password=[^;"]*' "$config" | head -1 | cut -d= -f2)
SUDO=; [ "$(id -u)" -ne 0 ] && SUDO=sudo

if ! pidof firebird >/dev/null; then
  $SUDO /etc/init.d/firebird3.0 start >/dev/null
  for i in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/3050) 2>/dev/null && break; sleep 0.2; done
fi

if ! fbsvcmgr localhost:service_mgr -user SYSDBA -password "$password" action_display_user >/dev/null 2>&1; then
  old=$($SUDO sh -c '. /etc/firebird/3.0/SYSDBA.password; echo "$ISC_PASSWORD"')
  fbsvcmgr localhost:service_mgr -user SYSDBA -password "$old" action_modify_user sec_username SYSDBA sec_password "$password"
  $SUDO sed -i "s/^ISC_PASSWORD=.*/ISC_PASSWORD=\"$password\"/" /etc/firebird/3.0/SYSDBA.password
fi

[ -n "$exe_dir" ] || exit 0
exe_dir=$(cd "$exe_dir" && pwd)
db="$exe_dir/Data/DBGZCT1.FDB"
conf=/etc/firebird/3.0/databases.conf
if ! grep -qx "TALVAVEL1db = $db" "$conf"; then
  $SUDO sed -i '/^TALVAVEL1db *=/d' "$conf"
  echo "TALVAVEL1db = $db" | $SUDO tee -a "$conf" >/dev/null
fi
if [ ! -f "$db" ]; then
  mkdir -p "$exe_dir/Data"
  $SUDO chown firebird "$exe_dir/Data" 2>/dev/null || chmod a+rwx "$exe_dir/Data"
  echo "CREATE DATABASE 'localhost:TALVAVEL1db' USER 'SYSDBA' PASSWORD '$password' DEFAULT CHARACTER SET UTF8;" | isql-fb -q
  isql-fb -q -user SYSDBA -password "$password" -i "$here/Data/schema.sql" localhost:TALVAVEL1db
fi
