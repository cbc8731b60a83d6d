#!/usr/bin/env bash
# Builds the native stand-in library into bin/ and maps the product's native DLL names to it (Mono dllmap):
# every assembly in bin/ that imports one of those DLLs gets the mapping in its <file>.config.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
bin="$(cd "$here/../.." && pwd)/bin"
mkdir -p "$bin"
# Built beside and moved into place, so that programs running from bin/ keep the library they loaded.
gcc -shared -fPIC -O2 -Wall -o "$bin/librallato_native.so.new" "$here"/*.c
mv -f "$bin/librallato_native.so.new" "$bin/librallato_native.so"

# Named without a folder: Mono looks for a dllmap target beside the assembly first, so bin/ may be copied elsewhere.
lib=librallato_native.so
# Whole DLLs stood in for, and the single user32 functions that Mono lacks.
dlls="Rallato32.dll ApptbookDLL.dll OfficeDLL.dll Rallato32 Dtxdb32.dll bridato.dll RallatoDb32.dll RallatoUtils_Dll.dll PatAlert.dll Referral.dll ValtaNix.dll MIVIMEX_Wrapper.dll LanvirioWrapper.dll PmBridge.dll ManagedQuicktime.dll FDDUtils.dll img.dll wininet.dll InsEmp.dll Dxprnt32.dll TotalsRecalc.DLL dtxhelp.dll shlwapi.dll api-ms-win-crt-string-l1-1-0.dll api-ms-win-crt-heap-l1-1-0.dll"
user32="RegisterWindowMessage PostMessage FindWindow GetActiveWindow SetFocus GetWindowRect GetForegroundWindow SetForegroundWindow IsIconic ShowWindow GetLastActivePopup ReleaseCapture SendMessage GetScrollPos
 BeginPaint EndPaint DdeInitialize DdeUninitialize DdeNameService DdeCreateStringHandle DdeFreeStringHandle DdeQueryString DdeCreateDataHandle
 SetClipboardViewer ChangeClipboardChain WinHelp LockWindowUpdate EnableWindow"

tag="<!-- stubs/native -->"
map=""
for d in $dlls; do map="$map
  <dllmap dll=\"i:$d\" target=\"$lib\" os=\"!windows\"/> $tag"; done
# Imports name user32 with or without ".dll" (118's Program): one element per name, as Mono matches the name as written.
for u in user32.dll user32; do
map="$map
  <dllmap dll=\"i:$u\" os=\"!windows\"> $tag"
for f in $user32; do map="$map
    <dllentry dll=\"$lib\" name=\"$f\" target=\"$f\"/> $tag"; done
map="$map
  </dllmap> $tag"
done
# winmm's timer functions and gdi32's GetDeviceCaps (270's chart engine); gdi32's other functions stay with Mono's own map.
for d in "winmm.dll:timeBeginPeriod timeGetTime" "gdi32.dll:GetDeviceCaps"; do
map="$map
  <dllmap dll=\"i:${d%%:*}\" os=\"!windows\"> $tag"
for f in ${d#*:}; do map="$map
    <dllentry dll=\"$lib\" name=\"$f\" target=\"$f\"/> $tag"; done
map="$map
  </dllmap> $tag"
done
# kernel32: the INI functions, SetLastError and LoadLibrary/GetProcAddress/FreeLibrary, beside the memory functions that Mono's own config serves.
k32=""
for f in GetPrivateProfileString WritePrivateProfileString GetPrivateProfileSection SetLastError QueryPerformanceFrequency QueryPerformanceCounter LoadLibrary GetProcAddress FreeLibrary; do k32="$k32
    <dllentry dll=\"$lib\" name=\"$f\" target=\"$f\"/> $tag"; done
for f in CopyMemory FillMemory MoveMemory ZeroMemory; do k32="$k32
    <dllentry dll=\"__Internal\" name=\"$f\" target=\"mono_win32_compat_$f\"/> $tag"; done
k32="$k32
    <dllentry dll=\"__Internal\" name=\"RtlMoveMemory\" target=\"mono_win32_compat_MoveMemory\"/> $tag"

cd "$bin"
for asm in *.dll *.exe; do
  [ -f "$asm" ] || continue
  grep -aqiE "(${dlls// /|}|user32|PrivateProfile|SetLastError|QueryPerformance|timeGetTime|GetDeviceCaps)" "$asm" || continue
  cfg="$asm.config"
  [ -f "$cfg" ] || printf '<?xml version="1.0" encoding="utf-8"?>\n<configuration>\n</configuration>\n' > "$cfg"
  MAP="$map" K32="$k32" TAG="$tag" python3 - "$cfg" <<'PY'
import os, re, sys
p, tag = sys.argv[1], os.environ["TAG"]
s = open(p, encoding="utf-8-sig").read()
s = "".join(l for l in s.splitlines(True) if tag not in l)  # drop an earlier mapping
k = ""
# Imports name kernel32 with or without ".dll"; Mono matches the name as written, one element per name.
for name in ("kernel32\\.dll", "kernel32"):
    m = re.search(r'<dllmap dll="i:' + name + r'"[^>]*>[^\n]*\n?', s)
    if m:  # one element per name only: Mono reads no second one
        s = s[:m.end()] + os.environ["K32"].lstrip("\n") + "\n" + s[m.end():]
    else:
        k += '\n  <dllmap dll="i:' + name.replace("\\", "") + '" os="!windows"> ' + tag + os.environ["K32"] + "\n  </dllmap> " + tag
i = s.rfind("</configuration>")
if i < 0: sys.exit(0)
s = s[:i] + os.environ["MAP"].lstrip("\n") + k + "\n" + s[i:]
open(p, "w", encoding="utf-8").write(s)
PY
done
