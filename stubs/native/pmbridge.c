/* Stand-in for Planmeca's PmBridge.dll (123, Romexis): answers the Dx* calls from the folder $ROMEXIS_DATA, journalling UI calls in its romexis.log. */
/* Layout: <patient id>/images.txt  "id type yyyymmdd hhmmss teeth" (teeth: mask indexes 1-32 joined by ',', or '-'),
           <patient id>/<id>.bmp or <id>.stl  the image files,
           <patient id>/studies.txt "studyId id,x,y,w,h ..." (id 0: an empty slot). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

enum { PMB_OK = 0, PMB_NOT_RUNNING = 2, PMB_NO_PATIENT = 3, PMB_NOT_FOUND = 4, PMB_FILE_ERROR = 5 };
typedef struct { int x, y, w, h; } PmbRect;

static int running;
static char patientDir[1024];

static const char *data(void) { const char *d = getenv("ROMEXIS_DATA"); return d ? d : ""; }

static void journal(const char *what, int value)
{
	char path[1100]; FILE *f;
	snprintf(path, sizeof path, "%s/romexis.log", data());
	if ((f = fopen(path, "a"))) { fprintf(f, "%s %d\n", what, value); fclose(f); }
}

static FILE *patientFile(const char *name)
{
	char path[1200];
	snprintf(path, sizeof path, "%s/%s", patientDir, name);
	return fopen(path, "r");
}

static short copyImage(int id, const char *to)
{
	char path[1200]; FILE *in = NULL, *out; char buf[8192]; size_t n;
	if (!patientDir[0]) return PMB_NO_PATIENT;
	for (int i = 0; i < 2 && !in; i++) { snprintf(path, sizeof path, "%s/%d.%s", patientDir, id, i ? "stl" : "bmp"); in = fopen(path, "rb"); }
	if (!in) return PMB_NOT_FOUND;
	if (!(out = fopen(to, "wb"))) { fclose(in); return PMB_FILE_ERROR; }
	while ((n = fread(buf, 1, sizeof buf, in)) > 0) fwrite(buf, 1, n, out);
	fclose(in); fclose(out); return PMB_OK;
}

/* Reads the study line of studyId: its slot count, and the slots when ids is given; -1 when missing. */
static int study(int studyId, int *ids, PmbRect *rects)
{
	char line[4096]; int count = -1; FILE *f = patientFile("studies.txt");
	while (f && count < 0 && fgets(line, sizeof line, f)) {
		char *tok = strtok(line, " \t\r\n");
		if (!tok || atoi(tok) != studyId) continue;
		for (count = 0; (tok = strtok(NULL, " \t\r\n")); count++)
			if (ids) { PmbRect *r = &rects[count]; sscanf(tok, "%d,%d,%d,%d,%d", &ids[count], &r->x, &r->y, &r->w, &r->h); }
	}
	if (f) fclose(f);
	return count;
}

short DxStartRomexis(int showWindow, int bringToFront)
{
	struct stat st;
	if (stat(data(), &st) != 0 || !S_ISDIR(st.st_mode)) return PMB_NOT_RUNNING; /* no Romexis installed */
	running = 1; journal("start", showWindow * 2 + bringToFront); return PMB_OK;
}

short DxSelectPatient(const char *id, const char *lastName, const char *firstName, int dateOfBirth)
{
	FILE *f;
	if (!running) return PMB_NOT_RUNNING;
	if (!id || !id[0]) return PMB_NOT_FOUND;
	snprintf(patientDir, sizeof patientDir, "%s/%s", data(), id);
	if (mkdir(patientDir, 0777) != 0) return PMB_OK;                       /* a known patient */
	snprintf(patientDir + strlen(patientDir), sizeof patientDir - strlen(patientDir), "/patient.txt");
	if ((f = fopen(patientDir, "w"))) { fprintf(f, "%s;%s;%d\n", lastName ? lastName : "", firstName ? firstName : "", dateOfBirth); fclose(f); }
	*strrchr(patientDir, '/') = 0;                                         /* a new patient is added */
	return PMB_OK;
}

short DxDeselectPatient(void) { patientDir[0] = 0; return PMB_OK; }

short DxGetNumberOfImages(short *count)
{
	char line[1024]; FILE *f;
	if (!patientDir[0]) return PMB_NO_PATIENT;
	*count = 0;
	if ((f = patientFile("images.txt"))) { while (fgets(line, sizeof line, f)) if (line[0] > ' ') (*count)++; fclose(f); }
	return PMB_OK;
}

short DxInquireImage(short index, int *info, short *toothMask)
{
	char line[1024], teeth[512] = "-"; int i = 0; FILE *f;
	if (!patientDir[0]) return PMB_NO_PATIENT;
	if (!(f = patientFile("images.txt"))) return PMB_NOT_FOUND;
	while (fgets(line, sizeof line, f) && (line[0] <= ' ' || i++ < index)) ;
	fclose(f);
	if (i != index + 1) return PMB_NOT_FOUND;
	memset(info, 0, 20 * sizeof *info); memset(toothMask, 0, 33 * sizeof *toothMask);
	sscanf(line, "%d %d %d %d %511s", &info[10], &info[1], &info[4], &info[5], teeth);
	for (char *t = strtok(teeth, ","); t; t = strtok(NULL, ",")) { int n = atoi(t); if (n > 0 && n < 33) toothMask[n] = 1; }
	return PMB_OK;
}

short DxGetOverviewImageByID(int id, int viewSize, const char *path) { return copyImage(id, path); }

short DxGetImageByID(int id, int scale, int indication, int saveFormat, const char *path) { return copyImage(id, path); }

short DxGetNumberOfStudies(short *count)
{
	char line[4096]; FILE *f;
	if (!patientDir[0]) return PMB_NO_PATIENT;
	*count = 0;
	if ((f = patientFile("studies.txt"))) { while (fgets(line, sizeof line, f)) if (line[0] > ' ') (*count)++; fclose(f); }
	return PMB_OK;
}

short DxGetStudies(int *ids, short count)
{
	char line[4096]; int i = 0; FILE *f;
	if (!patientDir[0]) return PMB_NO_PATIENT;
	if (!(f = patientFile("studies.txt"))) return PMB_NOT_FOUND;
	while (i < count && fgets(line, sizeof line, f)) if (line[0] > ' ') ids[i++] = atoi(line);
	fclose(f);
	return i == count ? PMB_OK : PMB_NOT_FOUND;
}

short DxGetNumberOfImagesInStudy(int studyId, short *count)
{
	int n;
	if (!patientDir[0]) return PMB_NO_PATIENT;
	if ((n = study(studyId, NULL, NULL)) < 0) return PMB_NOT_FOUND;
	*count = (short)n; return PMB_OK;
}

short DxGetStudyInfo(int studyId, int *ids, PmbRect *rects)
{
	if (!patientDir[0]) return PMB_NO_PATIENT;
	return study(studyId, ids, rects) < 0 ? PMB_NOT_FOUND : PMB_OK;
}

short DxOpenImage(int window, int id)
{
	char path[1200]; struct stat st;
	if (!patientDir[0]) return PMB_NO_PATIENT;
	snprintf(path, sizeof path, "%s/%d.bmp", patientDir, id);
	if (stat(path, &st) != 0) { snprintf(path, sizeof path, "%s/%d.stl", patientDir, id); if (stat(path, &st) != 0) return PMB_NOT_FOUND; }
	journal("open", id); return PMB_OK;
}

short DxSetWindowPlacement(unsigned layout) { if (!running) return PMB_NOT_RUNNING; journal("layout", (int)layout); return PMB_OK; }

short DxSelectRmxModule(int module) { if (!running) return PMB_NOT_RUNNING; journal("module", module); return PMB_OK; }

short DxCaptureImage(unsigned imageType) { if (!patientDir[0]) return PMB_NO_PATIENT; journal("capture", (int)imageType); return PMB_OK; }
