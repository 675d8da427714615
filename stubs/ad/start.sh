#!/bin/bash
# Stand-in for an Active Directory domain controller: (re)starts Debian's slapd
# on ldap://127.0.0.1:389/ with a fresh database in /tmp/freead-ad, loaded from
# seed.ldif with its time placeholders filled in relative to now.
# Run as root from any directory; running it again gives a fresh directory.
set -euo pipefail
cd "$(dirname "$(readlink -f "$0")")"
RUN=/tmp/freead-ad
URI=ldap://127.0.0.1:389/
answers() { timeout 5 ldapsearch -x -H "$URI" -b "" -s base >/dev/null 2>&1; }

# Stop a slapd this script started before, then Debian's own one.
stop_pid() {  # pid file
    local pid
    pid=$(cat "$1" 2>/dev/null) || return 0
    kill "$pid" 2>/dev/null || return 0
    for _ in $(seq 50); do kill -0 "$pid" 2>/dev/null || return 0; sleep 0.2; done
    kill -9 "$pid" 2>/dev/null || true
}
stop_pid "$RUN/slapd.pid"
service slapd stop >/dev/null 2>&1 || true
stop_pid /run/slapd/slapd.pid
if answers || { command -v ss >/dev/null && ss -Hltn 'sport = :389' | grep -q .; }; then
    echo "start.sh: port 389 is still in use (ss -ltnp 'sport = :389'); stop that first" >&2
    exit 1
fi

# Fresh database and seed.
rm -rf "$RUN"
mkdir -p "$RUN/db"
now=$(date -u +%s)
subst=()
for tok in $(grep -o '@[GF]T[-+][0-9]*[dh]@' seed.ldif | sort -u); do
    body=${tok//@/}; n=${body//[^0-9]/}
    [ "${body: -1}" = d ] && secs=$((n * 86400)) || secs=$((n * 3600))
    t=$((now ${body:2:1} secs))
    if [ "${body:0:2}" = GT ]; then v=$(date -u -d "@$t" +%Y%m%d%H%M%S.0Z)
    else v=$(((t + 11644473600) * 10000000)); fi
    subst+=(-e "s/$tok/$v/g")
done
sed "${subst[@]}" seed.ldif > "$RUN/seed.ldif"
slapadd -q -f slapd.conf -l "$RUN/seed.ldif" || { echo "start.sh: slapadd failed" >&2; exit 1; }

# Start and wait (bounded) until it answers.
slapd -f slapd.conf -h "$URI" ||
    { echo "start.sh: slapd failed to start; try: slapd -d 1 -f $PWD/slapd.conf -h $URI" >&2; exit 1; }
for _ in $(seq 50); do
    if answers; then
        echo "start.sh: AD stand-in (slapd, pid $(cat "$RUN/slapd.pid")) answers on $URI"
        exit 0
    fi
    sleep 0.2
done
echo "start.sh: slapd did not answer on $URI within 10 s" >&2
exit 1
