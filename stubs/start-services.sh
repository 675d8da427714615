#!/usr/bin/env bash
# Starts the stand-ins the program talks to: the AD domain controller (slapd, stubs/ad/start.sh)
# and an SMTP server (Debian's python3-aiosmtpd on 127.0.0.1:2525, printing every mail it receives to
# ${FREEAD_SMTP_LOG:-/tmp/freead-smtp.log}).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
bash "$here/ad/start.sh"
if ! (exec 3<>/dev/tcp/127.0.0.1/2525) 2>/dev/null; then
  nohup /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 >"${FREEAD_SMTP_LOG:-/tmp/freead-smtp.log}" 2>&1 &
  for _ in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/2525) 2>/dev/null && break; sleep 0.2; done
fi
(exec 3<>/dev/tcp/127.0.0.1/2525) 2>/dev/null || { echo "SMTP server did not start" >&2; exit 1; }
