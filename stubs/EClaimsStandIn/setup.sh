#!/usr/bin/env bash
# The Windows version key that 266's HttpRequestDao reads into every e-claims request's X-PMSVersionInfo header
# (HKLM\Software\Microsoft\Windows NT\CurrentVersion, productName): every Windows machine has it, Mono's registry
# does not, so it is recorded in Mono's machine registry (as root; safe to run again).
set -euo pipefail
csharp -e 'using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows NT\CurrentVersion")) { if (key.GetValue("productName") == null) key.SetValue("productName", System.Environment.OSVersion.Platform + " " + System.Environment.OSVersion.Version); }'
