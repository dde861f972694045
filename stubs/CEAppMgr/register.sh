#!/bin/sh
# Registers the program at $1 (the CEAppMgr.exe stand-in) as the Application Manager: the
# default value of HKLM\Software\Microsoft\Windows\CurrentVersion\App Paths\CEAppMgr.exe in the
# Mono registry that MONO_REGISTRY_PATH points at.
set -e
key="${MONO_REGISTRY_PATH:?set MONO_REGISTRY_PATH}/LocalMachine/software/microsoft/windows/currentversion/app paths/ceappmgr.exe"
mkdir -p "$key"
printf '<values><value name="" type="string">%s</value></values>\n' "$1" > "$key/values.xml"
