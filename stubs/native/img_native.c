/* Stand-in for the native imaging module img.dll (197's RallatoImage, 232's image pane): the module is the host's
   imaging engine (its list window, viewers, devices) and is not rebuilt. Its images are files kept per patient:
   <folder>/<patient id>/<image id>_<type>[_<tooth>-<tooth>...].<ext>, the type as 197's ImageType numbers it
   (1 intraoral camera, 2 cosmetic, 3 x-ray, ...), the date the file's time; <folder> is the setting Image\ImagePath,
   else Images beside this library. The counts, dates, tooth status, file names and JPEG copies answer from those
   files; InitImage accepts the host window and the values the code sets are kept and read back. With no list
   window, the selection is every image of the shown list (patient, list type and date) until it is cleared, and the
   attachment dialog chooses the patient's images. Acquire has no device: it and the module calls (patient,
   provider, module, list shown, view and assign teeth) are written to img_calls.log in <folder>; assigning teeth
   renames the selected images' files. Also GetWindowRect (user32), which InitImage's caller needs and Mono lacks. */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <limits.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>

typedef struct { int left, top, right, bottom; } ImgRect;
typedef struct { int id, type, datetime; } ImgImageInfo;
typedef struct { int id, type; time_t when; char name[48], path[PATH_MAX], teeth[128]; } ImgFile;

int RALLATO_GetPrivateProfileString(const char *section, const char *key, const char *def, char *out, int size, const char *group);

#define MAX_IMAGES 256
static int imgInitialized, imgPatient, imgModule = -1, imgThumbSize = 2, imgTableType, imgListDate, imgListShowing;
static int imgSelectionCleared;
static char imgProvider[16];
static ImgFile found[MAX_IMAGES];  /* the answer of the last count call, which its Info call hands out */
static int foundCount;

static void folder(char *out, size_t size)
{
    Dl_info self;
    char *slash;
    RALLATO_GetPrivateProfileString("Image", "ImagePath", "", out, (int)size, "PELNERO");
    if (out[0]) return;
    if (dladdr((void *)folder, &self) && self.dli_fname && realpath(self.dli_fname, out) && (slash = strrchr(out, '/')))
        snprintf(slash, size - (size_t)(slash - out), "/Images");
    else
        snprintf(out, size, "Images");
}

static void record(const char *format, ...)
{
    char path[PATH_MAX];
    FILE *f;
    va_list args;
    folder(path, sizeof path - 16);
    mkdir(path, 0777);
    strcat(path, "/img_calls.log");
    if (!(f = fopen(path, "a"))) return;
    va_start(args, format);
    vfprintf(f, format, args);
    va_end(args);
    fputc('\n', f);
    fclose(f);
}

static void teeth_list(char *out, size_t size, const char **teeth, int count)
{
    out[0] = 0;
    for (int i = 0; teeth && i < count; i++)
        if (teeth[i] && strlen(out) + strlen(teeth[i]) + 2 < size) { if (i) strcat(out, "-"); strcat(out, teeth[i]); }
}

/* Reads one image file's name: "<id>_<type>[_<teeth>].<ext>"; 0 when the name is not an image's. */
static int parse(const char *dir, const char *name, ImgFile *img)
{
    struct stat st;
    char *end;
    const char *p = name;
    long id = strtol(p, &end, 10), type;
    if (end == p || *end != '_' || id <= 0) return 0;
    type = strtol(p = end + 1, &end, 10);
    if (end == p || (*end != '_' && *end != '.')) return 0;
    memset(img, 0, sizeof *img);
    img->id = (int)id;
    img->type = (int)type;
    if (*end == '_') {
        const char *dot = strrchr(end + 1, '.');
        size_t n = dot ? (size_t)(dot - end - 1) : strlen(end + 1);
        if (n >= sizeof img->teeth) n = sizeof img->teeth - 1;
        memcpy(img->teeth, end + 1, n);
    }
    snprintf(img->name, sizeof img->name, "%.47s", name);
    snprintf(img->path, sizeof img->path, "%s/%s", dir, name);
    if (stat(img->path, &st) != 0 || !S_ISREG(st.st_mode)) return 0;
    img->when = st.st_mtime;
    return 1;
}

static int packed_date(time_t when)
{
    struct tm t;
    localtime_r(&when, &t);
    return ((t.tm_year + 1900) << 16) | ((t.tm_mon + 1) << 8) | t.tm_mday;
}

static int has_tooth(const ImgFile *img, const char *tooth)
{
    size_t n = strlen(tooth);
    for (const char *p = img->teeth; n && (p = strstr(p, tooth)); p += n)
        if ((p == img->teeth || p[-1] == '-') && (p[n] == 0 || p[n] == '-')) return 1;
    return 0;
}

/* The patient's images, oldest first; filter 1 keeps those of the shown list (type and date). */
static int list_images(int patId, int filter, ImgFile *out, int max)
{
    char dir[PATH_MAX];
    struct dirent **names;
    int n, count = 0;
    if (patId <= 0) return 0;
    folder(dir, sizeof dir - 16);
    snprintf(dir + strlen(dir), 16, "/%d", patId);
    if ((n = scandir(dir, &names, NULL, alphasort)) < 0) return 0;
    for (int i = 0; i < n; i++) {
        ImgFile img;
        if (count < max && parse(dir, names[i]->d_name, &img)
            && (!filter || ((imgTableType <= 0 || img.type == imgTableType) && (imgListDate <= 0x010101 || packed_date(img.when) == imgListDate))))
            out[count++] = img;
        free(names[i]);
    }
    free(names);
    for (int i = 1; i < count; i++)   /* by date */
        for (int j = i; j > 0 && out[j].when < out[j - 1].when; j--) { ImgFile t = out[j]; out[j] = out[j - 1]; out[j - 1] = t; }
    return count;
}

/* An image of any patient, by its id. */
static int find_image(int imageId, ImgFile *img)
{
    char root[PATH_MAX];
    DIR *d;
    struct dirent *e;
    int ok = 0;
    static ImgFile all[MAX_IMAGES];
    folder(root, sizeof root);
    if (!(d = opendir(root))) return 0;
    while (!ok && (e = readdir(d))) {
        int n = atoi(e->d_name);
        for (int i = 0, c = list_images(n, 0, all, MAX_IMAGES); i < c && !ok; i++)
            if (all[i].id == imageId) { *img = all[i]; ok = 1; }
    }
    closedir(d);
    return ok;
}

static int hand_out(ImgImageInfo *info, int *count)
{
    int n = count && *count < foundCount ? *count : foundCount;
    for (int i = 0; info && i < n; i++) { info[i].id = found[i].id; info[i].type = found[i].type; info[i].datetime = (int)found[i].when; }
    if (count) *count = n;
    return 1;
}

/* user32: the window's screen rectangle; Mono keeps no native window rectangles, so it is empty. */
int GetWindowRect(void *hWnd, ImgRect *rect) { if (rect) memset(rect, 0, sizeof *rect); return hWnd != 0; }

void *InitImage(void *hParent, const ImgRect *client, const char *practiceName) { imgInitialized = hParent != 0; return hParent; }
void FreeImage(void) { imgInitialized = imgPatient = imgListShowing = 0; imgProvider[0] = 0; }
void SetupImage(void) {}
void HandleImageMessages(const void *msg) {}
void MoveImageWindow(void *hWnd, int x, int y, int w, int h, int repaint) {}

int GetThumbnailSize(void) { return imgThumbSize; }
int SetThumbnailSize(int size) { imgThumbSize = size; return 1; }
int SetImageModule(int module) { imgModule = module; record("SetImageModule %d", module); return 1; }
unsigned GetImageListDate(void) { return (unsigned)imgListDate; }
int SetImageListDate(int date) { imgListDate = date; imgSelectionCleared = 0; return 1; }
int GetImageTableType(void) { return imgTableType; }
void *SetImageTableType(int type) { imgTableType = type; imgSelectionCleared = 0; return 0; }

/* The list has no window here; showing it marks it shown for that patient. */
void *ShowImageList(int patId) { imgPatient = patId; imgListShowing = 1; imgSelectionCleared = 0; record("ShowImageList patient %d", patId); return 0; }
void HideImageList(void) { imgListShowing = 0; }
int IsImageListShowing(void) { return imgListShowing; }
void ViewCurrentImage(void) { record("ViewCurrentImage patient %d", imgPatient); }
void RefreshImageList(void *wParam, void *lParam) {}
int GetImageCount(void) { return list_images(imgPatient, 1, found, MAX_IMAGES); }

void SetImagePatient(int patId) { if (patId != imgPatient) imgSelectionCleared = 0; imgPatient = patId; record("SetImagePatient %d", patId); }
void SetImageProvider(const char *provId) { snprintf(imgProvider, sizeof imgProvider, "%s", provId ? provId : ""); record("SetImageProvider %s", imgProvider); }
void SetImgPatRec(const void *rec) {} /* by value: the patient and provider follow through their own calls */

/* 0 intraoral images, 1 x-rays, 2 both, 3 none, for the current patient's images of that tooth. */
int GetToothImageStatus(short toothNumber)
{
    char tooth[8];
    int intraoral = 0, xray = 0;
    snprintf(tooth, sizeof tooth, "%d", toothNumber);
    for (int i = 0, n = list_images(imgPatient, 0, found, MAX_IMAGES); i < n; i++)
        if (has_tooth(&found[i], tooth)) { if (found[i].type == 3) xray = 1; else intraoral = 1; }
    return intraoral && xray ? 2 : xray ? 1 : intraoral ? 0 : 3;
}

/* Acquiring needs a device, which is not here: the request is recorded. */
int AcquireIntraOralEnabled(void) { return imgPatient > 0; }
void AcquireIntraOral(int patId, const char *provId) { record("AcquireIntraOral patient %d provider %s", patId, provId ? provId : ""); }
int AcquireXrayEnabled(void) { return imgPatient > 0; }
void AcquireXray(int patId, const char *provId, const char **teeth, int count)
{
    char list[128];
    teeth_list(list, sizeof list, teeth, count);
    record("AcquireXray patient %d provider %s teeth %s", patId, provId ? provId : "", list);
}
int AcquirePlateEnabled(void) { return imgPatient > 0; }
void AcquirePlate(int patId, const char *provId, const char **teeth, int count)
{
    char list[128];
    teeth_list(list, sizeof list, teeth, count);
    record("AcquirePlate patient %d provider %s teeth %s", patId, provId ? provId : "", list);
}

int GetSelectedImagesCount(int patId, const char *provId)
{
    return foundCount = patId == imgPatient && !imgSelectionCleared ? list_images(patId, 1, found, MAX_IMAGES) : 0;
}
int GetSelectedImagesInfo(ImgImageInfo *info, int *count) { return hand_out(info, count); }
int ClearImageSelectionEnabled(void) { return !imgSelectionCleared && list_images(imgPatient, 1, found, MAX_IMAGES) > 0; }
void ClearImageSelection(void) { imgSelectionCleared = 1; }

int ViewImagesForTeethEnabled(void) { return list_images(imgPatient, 0, found, MAX_IMAGES) > 0; }
void ViewImagesForTeeth(int patId, const char *provId, const char **teeth, int count)
{
    char list[128];
    teeth_list(list, sizeof list, teeth, count);
    record("ViewImagesForTeeth patient %d provider %s teeth %s", patId, provId ? provId : "", list);
}
/* The selected images take the teeth: their files are renamed "<id>_<type>_<teeth>.<ext>". */
int AssignTeethToImagesEnabled(void) { return ClearImageSelectionEnabled(); }
void AssignTeethToImages(int patId, const char *provId, const char **teeth, int count)
{
    char list[128], path[PATH_MAX + 160];
    teeth_list(list, sizeof list, teeth, count);
    record("AssignTeethToImages patient %d provider %s teeth %s", patId, provId ? provId : "", list);
    for (int i = 0, n = GetSelectedImagesCount(patId, provId); i < n; i++) {
        const char *ext = strrchr(found[i].name, '.');
        char *slash;
        snprintf(path, sizeof path, "%s", found[i].path);
        if (!(slash = strrchr(path, '/'))) continue;
        snprintf(slash + 1, sizeof path - (size_t)(slash + 1 - path), list[0] ? "%d_%d_%s%s" : "%d_%d%s%s", found[i].id, found[i].type,
                 list[0] ? list : (ext ? ext : ""), list[0] && ext ? ext : "");
        rename(found[i].path, path);
    }
}

/* The most recent images: those of the patient's latest day. */
int GetMostRecentImagesCount(int patId, const char *provId)
{
    int n = list_images(patId, 0, found, MAX_IMAGES), first = n;
    while (first > 0 && packed_date(found[first - 1].when) == packed_date(found[n - 1].when)) first--;
    memmove(found, found + first, (size_t)(n - first) * sizeof found[0]);
    return foundCount = n - first;
}
int GetMostRecentImagesInfo(ImgImageInfo *info, int *count) { return hand_out(info, count); }

int GetImagesForTeethCount(int patId, const char *provId, const char **teeth, int count)
{
    int n = list_images(patId, 0, found, MAX_IMAGES), kept = 0;
    for (int i = 0; i < n; i++) {
        int match = 0;
        for (int t = 0; teeth && t < count && !match; t++) match = teeth[t] && has_tooth(&found[i], teeth[t]);
        if (match) found[kept++] = found[i];
    }
    return foundCount = kept;
}
int GetImagesForTeethInfo(ImgImageInfo *info, int *count) { return hand_out(info, count); }

void GetImageFileInfo(int imageId, char *name, char *path)
{
    ImgFile img;
    int ok = find_image(imageId, &img);
    if (name) snprintf(name, 48, "%.47s", ok ? img.name : "");
    if (path) snprintf(path, 512, "%.511s", ok ? img.path : "");
}
void GetImageAttributes(int64_t imageId, ImgImageInfo *info)
{
    ImgFile img;
    if (!info) return;
    memset(info, 0, sizeof *info);
    if (find_image((int)imageId, &img)) { info->id = img.id; info->type = img.type; info->datetime = (int)img.when; }
}

/* A JPEG copy: a JPEG file is copied as it is; other formats are not converted here (0). */
int SaveImageFileAsJPEG(const char *dest, const char *source)
{
    unsigned char buf[8192];
    size_t n;
    int ok = 0;
    FILE *in = source ? fopen(source, "rb") : NULL, *out = NULL;
    if (in && fread(buf, 1, 2, in) == 2 && buf[0] == 0xFF && buf[1] == 0xD8 && dest && (out = fopen(dest, "wb"))) {
        ok = fwrite(buf, 1, 2, out) == 2;
        while (ok && (n = fread(buf, 1, sizeof buf, in)) > 0) ok = fwrite(buf, 1, n, out) == n;
    }
    if (in) fclose(in);
    if (out && fclose(out) != 0) ok = 0;
    return ok;
}
int IMAGE_MakeJpegCopy(int patId, int imageId, const char *fileName, int maxX, int maxY)
{
    ImgFile img;
    return find_image(imageId, &img) && SaveImageFileAsJPEG(fileName, img.path);
}

/* The attachment dialog chooses the patient's images (as many as the answer holds, 20): 1 when it chose any,
   else 0 (cancelled, nothing to choose). The patient is the one set last (the caller names it by its GUID). */
int IMAGE_LaunchAttachmentSelectDlg(int source, const char *patientId, int *selected)
{
    int n = list_images(imgPatient, 0, found, MAX_IMAGES);
    record("IMAGE_LaunchAttachmentSelectDlg patient %s: %d image(s)", patientId ? patientId : "", n);
    for (int i = 0; selected && i < n && i < 20; i++) selected[i] = found[i].id;
    return n > 0;
}

int GetImgRefreshMsg(void) { return 0; }
int GetImgImagesSelectedMsg(void) { return 0; }
int GetImgTableTypeRefreshMsg(void) { return 0; }
int GetImgDatesRefreshMsg(void) { return 0; }
