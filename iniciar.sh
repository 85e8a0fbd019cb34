#!/bin/sh
# Builds the program, makes ProyectoFinal/venta.mdb from venta.sql when it is missing, and starts it
# under Mono from run/, where C: leads to the repo root, so that C:/ProyectoFinal/venta.mdb resolves.
set -e
cd "$(dirname "$0")"
dotnet build -nologo -v q
[ -f ProyectoFinal/venta.mdb ] || sqlite3 ProyectoFinal/venta.mdb < ProyectoFinal/venta.sql
mkdir -p run && ln -sfn .. "run/C:"
cd run && exec mono ../bin/Debug/net48/Prueba_Proyecto2.exe
