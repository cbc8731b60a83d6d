#!/usr/bin/env bash
# Stand-in BRATAVEX Image install (112 DrataLin, 271 connector): the imaging program itself can't be had, so this
# lays out what DrataLin reads of it in bin/BRATAVEX: ClioSoft.ini naming the database, the database (bratavex.sql loaded
# into a SQLite file, which stubs/VistaDB.NET20 opens), the image files of its rows (drawn here) and the App Paths entry
# in Mono's machine registry; beside the programs, its NativeImaging.dll stand-in (nativeimaging.c, needs gcc). No ClioSoft.exe: starting the program (acquire, open exam) stops there. Run as root; safe to run again.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
install="$(cd "$here/../.." && pwd)/bin/BRATAVEX"
rm -rf "$install" && mkdir -p "$install/Database"
printf 'DataServer=VistaDb\nDatabaseDirectory=%s\nDatabaseName=Bratavex\n' "$install/Database" > "$install/ClioSoft.ini"
python3 - "$install" "$here/bratavex.sql" <<'PY'
import os, sqlite3, struct, sys, zlib
install, sql = sys.argv[1], sys.argv[2]
db = sqlite3.connect(os.path.join(install, "Database", "Bratavex.vdb4"))
db.executescript(open(sql).read())
db.commit()

def png(path, w, h, rgba, pixel):
    rows = b"".join(b"\0" + bytes(v for x in range(w) for v in pixel(x, y)) for y in range(h))
    chunk = lambda t, d: struct.pack(">I", len(d)) + t + d + struct.pack(">I", zlib.crc32(t + d) & 0xffffffff)
    head = struct.pack(">IIBBBBB", w, h, 8, 6 if rgba else 3, 0, 0, 0)
    gray = b"" if rgba else chunk(b"PLTE", bytes(i for i in range(256) for _ in range(3)))  # 8 bpp grey ramp, as the x-rays are kept
    with open(path, "wb") as f:
        f.write(b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", head) + gray + chunk(b"IDAT", zlib.compress(rows)) + chunk(b"IEND", b""))

# Files of each image row: Patients\<id/1000>\<id%1000>\<image>_O (original), _OT (thumbnail), _A and _AT (annotation layers).
# DrataLin joins the path with backslashes: MONO_IOMAP maps them for Mono's own file calls, and a link named with the
# backslashes lets libgdiplus (Bitmap from a file name) open the same file.
for image, patient in db.execute("SELECT ClioImageId, PatientId FROM ClioImages"):
    folder = os.path.join("Patients", str(patient // 1000), str(patient % 1000))
    os.makedirs(os.path.join(install, "Database", folder), exist_ok=True)
    for suffix, scale in (("_O", 1), ("_OT", 4), ("_A", 1), ("_AT", 4)):
        w, h = 240 // scale, 320 // scale
        name = os.path.join(folder, "%d%s.png" % (image, suffix))
        if suffix.startswith("_O"):  # a tooth-like bright shape on a dark gradient
            png(os.path.join(install, "Database", name), w, h, False,
                lambda x, y: (min(255, 40 + y * 60 // h + (150 if ((x - w / 2) / (w / 3)) ** 2 + ((y - h / 2) / (h / 2.5)) ** 2 < 1 else 0) + image * 10),))
        else:  # transparent, with a red mark at the centre
            png(os.path.join(install, "Database", name), w, h, True,
                lambda x, y: (255, 0, 0, 255) if abs(x - w // 2) < 2 + 8 // scale and abs(y - h // 2) < 2 + 8 // scale else (0, 0, 0, 0))
        os.symlink(os.path.join("Database", name), os.path.join(install, "Database\\" + name.replace("/", "\\")))
PY
gcc -shared -fPIC -O2 -Wall -o "$install/../libNativeImaging.so" "$here/nativeimaging.c"
key="/etc/mono/registry/LocalMachine/software/microsoft/windows/currentversion/app paths/bratavex image.exe"
mkdir -p "$key"
printf '<values>\n<value name=""\ntype="string">%s</value>\n</values>\n' "$install" > "$key/values.xml"
