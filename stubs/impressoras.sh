#!/usr/bin/env bash
# Stand-in for the Windows printers: starts CUPS and adds two queues, RECIBO and ETIQUETA, whose
# cups-pdf backend writes each job as a PDF into the Out folder of /etc/cups/cups-pdf.conf
# (${HOME}/PDF by default). Needs root and Debian's cups and printer-driver-cups-pdf.
set -e
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 50); do lpstat -r >/dev/null 2>&1 && break; sleep 0.2; done
for fila in RECIBO ETIQUETA; do
  lpadmin -p "$fila" -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
done
lpstat -p
