/* Stand-in for the native imaging module img.dll (197's RallatoImage): neutral answers, no images.
   The module is the host's imaging engine and is not rebuilt. InitImage accepts the host window; the
   values the code sets (patient, provider, module, thumbnail size, list type and date, list shown)
   are kept and read back; there are no images, devices or dialogs, so every count is 0, every tooth
   has no image (3), every feature is off and the selection dialog answers cancelled (0).
   Also GetWindowRect (user32), which InitImage's caller needs and Mono lacks. */
#include <stdint.h>
#include <string.h>

typedef struct { int left, top, right, bottom; } ImgRect;
typedef struct { int id, type, datetime; } ImgImageInfo;

static int imgInitialized, imgPatient, imgModule = -1, imgThumbSize = 2, imgTableType, imgListDate, imgListShowing;
static char imgProvider[16];

/* user32: the window's screen rectangle; Mono keeps no native window rectangles, so it is empty. */
int GetWindowRect(void *hWnd, ImgRect *rect) { if (rect) memset(rect, 0, sizeof *rect); return hWnd != 0; }

void *InitImage(void *hParent, const ImgRect *client, const char *practiceName) { imgInitialized = hParent != 0; return hParent; }
void FreeImage(void) { imgInitialized = imgPatient = imgListShowing = 0; imgProvider[0] = 0; }
void SetupImage(void) {}
void HandleImageMessages(const void *msg) {}
void MoveImageWindow(void *hWnd, int x, int y, int w, int h, int repaint) {}

int GetThumbnailSize(void) { return imgThumbSize; }
int SetThumbnailSize(int size) { imgThumbSize = size; return 1; }
int SetImageModule(int module) { imgModule = module; return 1; }
unsigned GetImageListDate(void) { return (unsigned)imgListDate; }
int SetImageListDate(int date) { imgListDate = date; return 1; }
int GetImageTableType(void) { return imgTableType; }
void *SetImageTableType(int type) { imgTableType = type; return 0; }

/* The list has no window here; showing it only marks it shown for that patient. */
void *ShowImageList(int patId) { imgPatient = patId; imgListShowing = 1; return 0; }
void HideImageList(void) { imgListShowing = 0; }
int IsImageListShowing(void) { return imgListShowing; }
void ViewCurrentImage(void) {}
void RefreshImageList(void *wParam, void *lParam) {}
int GetImageCount(void) { return 0; }

void SetImagePatient(int patId) { imgPatient = patId; }
void SetImageProvider(const char *provId) { strncpy(imgProvider, provId ? provId : "", sizeof imgProvider - 1); }
void SetImgPatRec(const void *rec) {}

int GetToothImageStatus(short toothNumber) { return 3; /* IMG_HAS_NONE */ }

int AcquireIntraOralEnabled(void) { return 0; }
void AcquireIntraOral(int patId, const char *provId) {}
int AcquireXrayEnabled(void) { return 0; }
void AcquireXray(int patId, const char *provId, const char **teeth, int count) {}
int AcquirePlateEnabled(void) { return 0; }
void AcquirePlate(int patId, const char *provId, const char **teeth, int count) {}
int ViewImagesForTeethEnabled(void) { return 0; }
void ViewImagesForTeeth(int patId, const char *provId, const char **teeth, int count) {}
int AssignTeethToImagesEnabled(void) { return 0; }
void AssignTeethToImages(int patId, const char *provId, const char **teeth, int count) {}
int ClearImageSelectionEnabled(void) { return 0; }
void ClearImageSelection(void) {}

int GetSelectedImagesCount(int patId, const char *provId) { return 0; }
int GetSelectedImagesInfo(ImgImageInfo *info, int *count) { if (count) *count = 0; return 1; }
int GetMostRecentImagesCount(int patId, const char *provId) { return 0; }
int GetMostRecentImagesInfo(ImgImageInfo *info, int *count) { if (count) *count = 0; return 1; }
int GetImagesForTeethCount(int patId, const char *provId, const char **teeth, int count) { return 0; }
int GetImagesForTeethInfo(ImgImageInfo *info, int *count) { if (count) *count = 0; return 1; }
void GetImageFileInfo(int imageId, char *name, char *path) { if (name) name[0] = 0; if (path) path[0] = 0; }
void GetImageAttributes(int64_t imageId, ImgImageInfo *info) { if (info) memset(info, 0, sizeof *info); }
int SaveImageFileAsJPEG(const char *dest, const char *source) { return 0; }
int IMAGE_MakeJpegCopy(int patId, int imageId, const char *fileName, int maxX, int maxY) { return 0; }
int IMAGE_LaunchAttachmentSelectDlg(int source, const char *patientId, int *selected) { return 0; }

int GetImgRefreshMsg(void) { return 0; }
int GetImgImagesSelectedMsg(void) { return 0; }
int GetImgTableTypeRefreshMsg(void) { return 0; }
int GetImgDatesRefreshMsg(void) { return 0; }
