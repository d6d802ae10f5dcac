#!/usr/bin/env bash
# Stands in for the printer of the desk FlowView prints from (its print setup, print preview
# and print): installs CUPS with the cups-pdf driver when missing, starts the CUPS scheduler by hand
# (no systemd) and makes a PDF queue named PDF the default printer. A printed chart lands as a
# .pdf file in cups-pdf's output folder ("Out" in /etc/cups/cups-pdf.conf: ~/PDF of the user who
# prints, e.g. /root/PDF).
# Run as root. Safe to run again: a running scheduler and an existing queue are left as they are.
set -e

need=""
for p in cups printer-driver-cups-pdf; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update -q >/dev/null
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q $need >/dev/null
fi

if ! lpstat -r 2>/dev/null | grep -q "^scheduler is running"; then
    mkdir -p /run/cups
    /usr/sbin/cupsd            # forks into the background
    for i in $(seq 1 30); do
        lpstat -r 2>/dev/null | grep -q "^scheduler is running" && break
        sleep 1
    done
fi

lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd -E
lpadmin -d PDF
cupsenable PDF
cupsaccept PDF

for i in $(seq 1 30); do
    lpstat -p PDF 2>/dev/null | grep -q "^printer PDF" && exit 0
    sleep 1
done
echo "printer PDF did not come up" >&2
exit 1
