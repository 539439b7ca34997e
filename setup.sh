#!/usr/bin/env bash
# One-time setup, as root on Debian: Mono and Xvfb for Windows Forms, Chinese fonts, and the
# cups-pdf virtual printer (a stand-in for a real printer) as the default printer.
set -e
packages="mono-devel libgdiplus xvfb xauth fonts-wqy-zenhei cups printer-driver-cups-pdf poppler-utils"
if ! dpkg -s $packages >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $packages >/dev/null
fi
# Ask the scheduler itself: a cupsd killed with the last session can still be listed as a process.
running() { lpstat -r 2>/dev/null | grep -qx "scheduler is running"; }
running || cupsd
for i in $(seq 30); do running && break; sleep 1; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
lpadmin -d PDF
