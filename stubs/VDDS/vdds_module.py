#!/usr/bin/env python3
# Stand-in for a VDDS imaging program's modules (PATDATIMPORT, MMOINFEXPORT, MMOEXPORT, MMOVIEW): answers the
# exchange INI named on its command line from VDDS_DATA/<patient id>/<mmo id>.<type nr>.<teeth>.png and sets
# READY=1; any other argument is an image id to show, logged to VDDS_DATA/launch.log.
import configparser, os, shutil, sys, tempfile, time
ini = sys.argv[1]
data = os.environ.get("VDDS_DATA", os.path.join(tempfile.gettempdir(), "VDDS_DATA"))
if not ini.upper().endswith(".INI"):
    with open(os.path.join(data, "launch.log"), "a") as f:
        f.write("view " + ini + "\n")
    sys.exit(0)
cp = configparser.ConfigParser(interpolation=None); cp.optionxform = str
cp.read(ini)
pending = next(s for s in ("PATIENT", "PATID", "MMOIDS") if cp.has_section(s) and cp[s].get("READY", "1").strip() == "0")
sec = cp[pending]
def images(patid):
    folder = os.path.join(data, patid)
    for name in sorted(os.listdir(folder)) if os.path.isdir(folder) else []:
        if name.endswith(".png"):
            yield folder, name, name[:-4].split(".")
if pending == "PATIENT":
    os.makedirs(os.path.join(data, sec["PATID"]), exist_ok=True)
    with open(os.path.join(data, sec["PATID"], "patient.txt"), "w") as f:
        f.write("%s %s %s\n" % (sec.get("LASTNAME", ""), sec.get("FIRSTNAME", ""), sec.get("BIRTHDAY", "")))
elif pending == "PATID":
    for s in [s for s in cp.sections() if s.startswith("MMO") and s not in ("MMOIDS", "MMOPATH")]:
        cp.remove_section(s)
    found = list(images(sec["PATID"]))
    cp["MMOS"] = {"COUNT": str(len(found))}
    for i, (folder, name, (mmoid, typenr, teeth)) in enumerate(found, 1):
        t = time.localtime(os.path.getmtime(os.path.join(folder, name)))
        entry = {"MMOID": mmoid, "TYPE": "IMAGE", "TYPENR": typenr, "TEETH": teeth,
                 "DATE": time.strftime("%Y%m%d", t), "TIME": time.strftime("%H:%M", t)}
        if sec.get("THUMBNAILS", "0").strip() == "1":
            entry["THUMBNAIL"] = os.path.join(tempfile.gettempdir(), "VDDS_thumb_" + name)
            shutil.copy(os.path.join(folder, name), entry["THUMBNAIL"])
        cp["MMO%d" % i] = entry
else:
    mmoid = sec["MMOID1"]
    hit = [os.path.join(folder, name) for p in (os.listdir(data) if os.path.isdir(data) else []) for folder, name, parts in images(p) if parts[0] == mmoid]
    if hit:
        target = os.path.join(tempfile.gettempdir(), "VDDS_" + os.path.basename(hit[0]))
        shutil.copy(hit[0], target)
        cp["MMOPATH"] = {"MMOID1": target}
    else:
        sec["ERRORLEVEL"] = "1"; sec["ERRORTEXT"] = "Unknown MMOID " + mmoid
sec["READY"] = "1"
with open(ini, "w") as f:
    cp.write(f)
