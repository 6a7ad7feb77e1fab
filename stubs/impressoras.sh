#!/usr/bin/env bash
# Stand-in for the Windows printers: starts CUPS and adds two queues, RECIBO and ETIQUETA, whose
# cups-pdf backend writes each job as a PDF into ${HOME}/PDF/<queue> (the Out line of
# /etc/cups/cups-pdf-<queue>.conf). Needs root and Debian's cups and printer-driver-cups-pdf.
set -e
rodando() { lpstat -r 2>/dev/null | grep -q "is running"; }
rodando || cupsd
for i in $(seq 50); do rodando && break; sleep 0.2; done
for fila in RECIBO ETIQUETA; do
  echo "Out \${HOME}/PDF/$fila" > "/etc/cups/cups-pdf-$fila.conf"
  lpadmin -p "$fila" -E -v "cups-pdf:/$fila" -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
done
lpstat -p
